namespace quarania.hfc.common
{
	/// <summary>
	/// Summary description for IisNewTypeDev.
	/// </summary>
	public interface IisNewTypeDev
	{
		/// <summary>
		/// Tells which device-group tab page the implementer belongs on.
		/// </summary>
		DevGroupTabPage isNewTp();
	}
}
