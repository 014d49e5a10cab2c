namespace logDataEngine
{
    /// <summary>
    /// Declares a setter for a warning level.
    /// </summary>
    public interface WarmPrevent
    {
        /// <summary>
        /// 设置警告的级别
        /// </summary>
        /// <param name="value"></param>
        void setWarnLevel(int value);
    }
}
