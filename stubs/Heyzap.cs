// Stand-in for the Heyzap ad SDK (Heyzap), an ad service: Fetch makes an incentivized ad
// available, Show plays it to the end, or closes it early where a test set ClosedEarly, and
// tells the display listener.
namespace Heyzap
{
	public static class HZIncentivizedAd
	{
		public delegate void AdDisplayListener (string adState, string adTag);

		public static bool ClosedEarly;

		static bool available;
		static AdDisplayListener listener;

		public static void Fetch () => available = true;
		public static bool IsAvailable () => available;
		public static void SetDisplayListener (AdDisplayListener displayListener) => listener = displayListener;

		public static void Show ()
		{
			if (!available) {
				return;
			}
			available = false;
			System.Console.WriteLine ("ad shown");
			listener?.Invoke (ClosedEarly ? "incentivized_result_incomplete" : "incentivized_result_complete", "default");
		}
	}
}
