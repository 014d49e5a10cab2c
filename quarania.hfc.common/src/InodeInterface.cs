namespace quarania.hfc.common
{
	/// <summary>
	/// Summary description for InodeInterface.
	/// </summary>
	public interface InodeInterface
	{
		/// <summary>
		/// Lets a tree node report whether it is a group or a property.
		/// </summary>
		bool isGroup();
		bool isPropety();
	}
}
