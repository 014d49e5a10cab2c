namespace quarania.hfc.common
{
	/// <summary>
	/// Summary description for ItpdIntf.
	/// </summary>
	public interface ItpdIntf
	{
		/// <summary>
		/// Topology tree data is handed over as ADO.NET DataSets.
		/// </summary>
		System.Data.DataSet getTreeData();
		System.Data.DataSet reloadTables();
		void persisTopd();
	}
}
