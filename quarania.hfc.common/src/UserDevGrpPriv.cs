namespace quarania.hfc.common
{
	/// <summary>
	/// Summary description for UserDevGrpPriv.
	/// </summary>
	public enum UserDevGrpPriv
	{
		/// <summary>
		/// Ordered from no access up to LIST, the widest level.
		/// </summary>
		NOPRIV=0,
		INPATH=1,
		LIST=2
	}
}
