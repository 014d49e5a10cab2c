namespace quarania.hfc.common
{
	/// <summary>
	/// Summary description for NodeType.
	/// </summary>
	public enum NodeType
	{
		/// <summary>
		/// Tree nodes are either a single device or a group of devices.
		/// </summary>
		DEVICE=0,
		DEVICEGROUP=1
	}
}
