/*
 * Pairs a DataSet with a tag naming its use. Both are fixed at construction, and dbManager is the
 * only tag.
 */
using System.Data;

namespace lgDt
{
    /// <summary>
    /// 日志数据模型：数据集和它的用途
    /// </summary>
    public class dsModel
    {
        public enum dsModelTypes
        {
            dbManager
        }

        public readonly dsModelTypes ModelType;
        public readonly DataSet Data;

        public dsModel(dsModelTypes type, DataSet ds)
        {
            ModelType = type;
            Data = ds;
        }
    }
}
