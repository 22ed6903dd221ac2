/*
 * Builds the tables an ANTLR runtime DFA uses to pick one of the selector rule's four
 * alternatives: a lone simple selector, a descendant pair, a child combinator with optional link
 * selectors, or a parent combinator. The static constructor unpacks the encoded strings once,
 * before any prediction runs, and Description returns the rule text.
 */
using Antlr;
using Antlr.Runtime;

public partial class MapCssParser : Antlr.Runtime.Parser
{
	private partial class DFA6 : DFA
	{
		/// <summary>
		/// Runs once before DFA6 is first used, so every instance shares the same unpacked tables.
		/// </summary>
		static DFA6()
		{
			DFA6_transitionS = new string[]
			{
				"",
				"",
				"",
				"\u0001\u000F",
				"\u0001\u0010",
				"",
				"",
				"\u0001\u001A",
				"\u0001\u001B",
				"\u0001\u001C",
				"\u0001\u001D",
				string.Empty,
				string.Empty,
				string.Empty,
				string.Empty,
				"",
				"",
				"",
				"",
				"",
				"",
				"",
				"",
				"",
				"",
				"",
				"",
				"",
				"",
				"",
				"",
				"",
				"",
				"",
				"\u0001\u001F",
				"\u0001\u001F",
				"\u0001\u001F",
				"\u0001\u001F",
				"\u0001\u001F",
				"\u0001\u001F",
				"\u00015",
				"\u00015",
				"\u0001\u001F",
				"\u0001\u001F",
				"\u0001\u001F",
				"\u0001\u001F",
				"\u0001\u001F",
				"\u0001\u001F",
				"\u0001\u001F",
				"\u0001\u001F",
				"\u0001\u001F",
				"\u0001\u001F",
				"\u0001\u001F",
				"\u0001\u001F"
			};
			DFA6_eot = DFA.UnpackEncodedString("6\uFFFF");
			DFA6_eof = DFA.UnpackEncodedString("6\uFFFF");
			DFA6_min = DFA.UnpackEncodedStringToUnsignedChars(DFA6_minS);
			DFA6_max = DFA.UnpackEncodedStringToUnsignedChars(DFA6_maxS);
			DFA6_accept = DFA.UnpackEncodedString(DFA6_acceptS);
			DFA6_special = DFA.UnpackEncodedString(DFA6_specialS);

			// Each state gets one transition row, and an empty string unpacks to an empty row.
			int numStates = DFA6_transitionS.Length;
			DFA6_transition = new short[numStates][];
			for (int i = 0; i < numStates; i++)
			{
				DFA6_transition[i] = DFA.UnpackEncodedString(DFA6_transitionS[i]);
			}
		}

		public override string Description
		{
			get
			{
				// The runtime uses this text when it reports a prediction failure for this
				// decision.
				return "615:1: selector : ( simple_selector -> simple_selector | simple_selector simple_selector -> ^( DESCENDANT_COMBINATOR ( simple_selector )+ ) | simple_selector '>' ( link_selector )* simple_selector -> ^( CHILD_COMBINATOR ( simple_selector )+ ( link_selector )* ) | simple_selector '<' simple_selector -> ^( PARENT_COMBINATOR ( simple_selector )+ ) );";
			}
		}

		public override void Error(NoViableAltException nvae)
		{
		}
	}
}
