namespace quarania.hfc.common
{
	/// <summary>
	/// Summary description for Dsnmp.
	/// </summary>
	public interface Dsnmp
	{
		/// <summary>
		/// Returns the device parameter for the given tab index.
		/// </summary>
		CDeviceParam getPmWithTabIndex(int tabIndex);
	}
}
