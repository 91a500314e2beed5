// Stand-in for Firebase Analytics (Firebase.Analytics), an outside service: prints each event.
namespace Firebase.Analytics
{
	public static class FirebaseAnalytics
	{
		public static void LogEvent (string name) => System.Console.WriteLine ("firebase " + name);
	}
}
