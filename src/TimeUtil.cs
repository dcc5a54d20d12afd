public static class TimeUtil {
	
	// With minutes: two digits each, so 150 gives "02:30".
	public static string FormatSecondToString(int seconds, bool withMinutes)
	{
		return withMinutes ? (seconds / 60).ToString("00") + ":" + (seconds % 60).ToString("00") : seconds.ToString();
	}
}
