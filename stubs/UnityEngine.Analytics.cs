// Stand-in for Unity Analytics (UnityEngine.Analytics), an outside service: prints each event.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Analytics
{
	public static class Analytics
	{
		public static void CustomEvent (string customEventName, IDictionary<string, object> eventData)
		{
			System.Console.WriteLine ("analytics " + customEventName + ": " + string.Join (", ", eventData.Select (p => p.Key + "=" + p.Value)));
		}
	}
}
