using System.Windows.Forms;
using quarania.hfc.common;

namespace IxsaLia
{
    #region 通用相关

    /// <summary>
    /// 实时性设备更新调用时的委托
    /// </summary>
    /// <param name="row"></param>
    /// <param name="edevUpDateType"></param>
    public delegate void obrs_Link1(CDataBasePropery.nojuDeviceTableRow row, EdevUpDateType edevUpDateType);

    #endregion
}
