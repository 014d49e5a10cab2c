namespace quarania.hfc.common
{
	/// <summary>
	/// Summary description for NetTypes.
	/// </summary>
	public enum NetTypes
	{
		/// <summary>
		/// Zero stands for an unset type.
		/// </summary>
		Unknown=0,
		HeaderControl=1,
		DeviceIP=2,
		DeviceMAC=3
	}
}
