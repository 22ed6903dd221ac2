// Stand-in for the PiStat analytics SDK (PiStat.Pistat, PiStat.IPistat): called members only. No
// network: each call is kept in memory, in order, as a line in Pistat.instance.calls.
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;

namespace PiStat
{
	/// <summary>The game's side of the SDK, given to InitWithKeys.</summary>
	public interface IPistat
	{
		bool RequestToken();
		void ProcessCommand(string command, StringDictionary param);
	}

	public class Pistat
	{
		public static readonly Pistat instance = new Pistat();

		/// <summary>The calls received, e.g. "Event buy_item sword count=1 price=10".</summary>
		public readonly List<string> calls = new List<string>();

		public void InitWithKeys(string url, string appKey, string secretKey, IPistat callback, string userId)
		{
			calls.Add("InitWithKeys " + url + " " + appKey + " " + userId);
		}

		public void SessionStart() { calls.Add("SessionStart"); }

		public void Ping() { calls.Add("Ping"); }

		public void Event(string category, string name) { calls.Add("Event " + category + " " + name); }

		public void Event(string category, string name, StringDictionary param)
		{
			var pairs = param.Keys.Cast<string>().OrderBy(k => k).Select(k => k + "=" + param[k]);
			calls.Add("Event " + category + " " + name + " " + string.Join(" ", pairs));
		}

		public void Payment(string productId, double price, int count, string currency)
		{
			calls.Add("Payment " + productId + " " + price.ToString(System.Globalization.CultureInfo.InvariantCulture) + " " + count + " " + currency);
		}
	}
}
