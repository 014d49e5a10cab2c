namespace quarania.hfc.common
{
	/// <summary>
	/// Summary description for IappenAlarm.
	/// </summary>
	public interface IappenAlarm
	{
		/// <summary>
		/// Passing true sets the alarm state and false clears it.
		/// </summary>
		void setAlarm(bool isAlarm);
	}
}
