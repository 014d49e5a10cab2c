namespace quarania.hfc.common
{
	/// <summary>
	/// Summary description for NmsAuthItfc.
	/// </summary>
	public interface NmsAuthItfc
	{
		/// <summary>
		/// Returns the operation authorization model for the current session.
		/// </summary>
		OprateAuth getOpAuthModel();
	}
}
