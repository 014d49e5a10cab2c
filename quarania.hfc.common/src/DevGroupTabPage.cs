namespace quarania.hfc.common
{
	/// <summary>
	/// Summary description for DevGroupTabPage.
	/// </summary>
	public enum DevGroupTabPage{
		/// <summary>
		/// Values pick the device-group tab page; isNewTp returns one.
		/// </summary>
		NewTypeDev=0,
		OldTypeDev=1,
		topodUctrl=2
	};
}
