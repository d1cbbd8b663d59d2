/// <summary>
/// Turns the current time into a string, used as a cache-buster at the end of remote addresses.
/// </summary>
public class TimeToStringLookup {

	public static string RandomString() {
		return System.DateTime.Now.Ticks.ToString();
	}
}
