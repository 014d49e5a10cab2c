namespace IxsaLia
{
    /// <summary>
    /// 实时性设备更新的类型
    /// </summary>
    public enum EdevUpDateType
    {
    }
}
