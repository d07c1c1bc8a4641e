/*
 * Wraps the framework TryParse methods so callers get a bool and an out value instead of
 * exceptions. Only the double parse pins the invariant culture; the integer parses use the current
 * culture.
 */
using System.Globalization;
using System.Runtime.CompilerServices;

namespace Parsing
{
	internal static class NumberParsing
	{
		public static bool TryParseDouble(string text, NumberStyles styles, out double result)
		{
			return double.TryParse(text, styles, CultureInfo.InvariantCulture, out result);
		}

		public static bool TryParseInt(string text, out int result)
		{
			return int.TryParse(text, out result);
		}

		public static bool TryParseLong(string text, out long result)
		{
			return long.TryParse(text, out result);
		}

		public static bool TryParseULong(string text, out ulong result)
		{
			return ulong.TryParse(text, out result);
		}

		public static bool TryParseHex(string text, out int result)
		{
			// HexNumber takes bare hex digits with no sign or 0x prefix, and wraps high values,
			// e.g. FFFFFFFF gives -1.
			return int.TryParse(text, NumberStyles.HexNumber, null, out result);
		}
	}
}
