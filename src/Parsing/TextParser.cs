/*
 * Character-level scanning helpers for a tokenizer that work on any ICharReader, plus a string
 * escaper for output. Each scanner pulls characters with ReadChar and stops after consuming the
 * first character it cannot use, which is then left in CurrentChar for the caller. Results come
 * back as ScanResult codes rather than exceptions. Quoted strings decode escapes into a
 * caller-supplied builder, with an optional reusable hex buffer for four-digit unicode escapes.
 */
using System;
using System.IO;
using System.Text;

namespace Parsing
{
	internal static class TextParser
	{
		/// <summary>
		/// Both letter cases are listed so a unicode escape accepts 00e9 and 00E9 alike.
		/// </summary>
		private const string HexDigits = "0123456789abcdefABCDEF";

		public static ICharReader CreateStringReader(string text)
		{
			return new StringCharReader(text);
		}

		public static ICharReader CreateTextReaderReader(TextReader reader)
		{
			if (reader == null)
			{
				throw new ArgumentNullException("reader");
			}
			return new ReaderCharReader(reader);
		}

		public static string EscapeString(string value)
		{
			if (string.IsNullOrEmpty(value))
			{
				return value;
			}
			// When none of EscapeChars occur, the same instance is returned and no builder is
			// allocated. Null and empty inputs are also returned unchanged.
			if (value.IndexOfAny(TextParser.EscapeChars) < 0)
			{
				return value;
			}
			StringBuilder stringBuilder = new StringBuilder();
			for (int i = 0; i < value.Length; i++)
			{
				char c = value[i];
				switch (c)
				{
				case '"':
					stringBuilder.Append("\\\"");
					break;
				case '\b':
					stringBuilder.Append("\\b");
					break;
				case '\t':
					stringBuilder.Append("\\t");
					break;
				case '\n':
					stringBuilder.Append("\\n");
					break;
				// Vertical tab is written through raw, matching its absence from EscapeChars.
				case '\v':
					stringBuilder.Append(c);
					break;
				case '\f':
					stringBuilder.Append("\\f");
					break;
				case '\r':
					stringBuilder.Append("\\r");
					break;
				default:
					// Any other character passes through unchanged; a backslash is doubled. For
					// example a"b\ becomes a\"b\\.
					if (c != '\\')
					{
						stringBuilder.Append(c);
						break;
					}
					stringBuilder.Append("\\\\");
					break;
				}
			}
			return stringBuilder.ToString();
		}

		public static ScanResult SkipWhitespace(ICharReader reader)
		{
			int count;
			return TextParser.SkipWhitespaceCounted(reader, out count);
		}

		/// <summary>
		/// On Success the first non-whitespace character is already consumed and sits in
		/// CurrentChar, and count is the number skipped, e.g. two spaces then x gives 2.
		/// </summary>
		public static ScanResult SkipWhitespaceCounted(ICharReader reader, out int count)
		{
			count = 0;
			while (true)
			{
				char c = reader.ReadChar();
				// IsEof must be checked before the whitespace test, because ReadChar returns '\0'
				// at the end and '\0' is not whitespace, so the end would otherwise be reported as
				// Success.
				if (reader.IsEof)
				{
					return ScanResult.EndOfInput;
				}
				if (!char.IsWhiteSpace(c))
				{
					return ScanResult.Success;
				}
				count++;
			}
		}

		/// <summary>
		/// Collects any run of digits, signs, dots and e/E without checking their order, so 1-2e is
		/// taken as it stands. It always returns Success, and the terminating character (or '\0' at
		/// end) is consumed.
		/// </summary>
		public static ScanResult ReadNumberLiteral(ICharReader reader, StringBuilder builder)
		{
			while (true)
			{
				char c = reader.ReadChar();
				if (!char.IsDigit(c) && c != '-' && c != '+' && c != '.' && c != 'e' && c != 'E')
				{
					break;
				}
				builder.Append(c);
			}
			return ScanResult.Success;
		}

		/// <summary>
		/// Same as ReadNumberLiteral but accepts only digits and signs, also without order checks.
		/// </summary>
		public static ScanResult ReadExponent(ICharReader reader, StringBuilder builder)
		{
			while (true)
			{
				char c = reader.ReadChar();
				if (!char.IsDigit(c) && c != '-' && c != '+')
				{
					break;
				}
				builder.Append(c);
			}
			return ScanResult.Success;
		}

		/// <summary>
		/// Exactly four hex digits are required: three give UnicodeTooShort and five give
		/// UnicodeTooLong. A buffer of 0041 parses to 65 and appends 'A'.
		/// </summary>
		private static ScanResult AppendUnicodeChar(StringBuilder builder, StringBuilder hexBuffer, bool clearBuffer)
		{
			if (hexBuffer.Length < 4)
			{
				return ScanResult.UnicodeTooShort;
			}
			if (hexBuffer.Length > 4)
			{
				return ScanResult.UnicodeTooLong;
			}
			int value;
			if (!NumberParsing.TryParseHex(hexBuffer.ToString(), out value))
			{
				return ScanResult.InvalidEscape;
			}
			builder.Append(Convert.ToChar(value));
			if (clearBuffer)
			{
				hexBuffer.Remove(0, hexBuffer.Length);
			}
			return ScanResult.Success;
		}

		/// <summary>
		/// A non-hex character before the fourth digit ends the sequence, so it always yields
		/// UnicodeTooShort. The fourth digit emits the character at once and sets moreDigits to
		/// false, which tells the caller to leave unicode mode.
		/// </summary>
		private static ScanResult AppendHexDigit(char digit, StringBuilder builder, StringBuilder hexBuffer, out bool moreDigits)
		{
			if (TextParser.HexDigits.IndexOf(digit) < 0)
			{
				moreDigits = false;
				return TextParser.AppendUnicodeChar(builder, hexBuffer, true);
			}
			hexBuffer.Append(digit);
			if (hexBuffer.Length == 4)
			{
				moreDigits = false;
				return TextParser.AppendUnicodeChar(builder, hexBuffer, true);
			}
			moreDigits = true;
			return ScanResult.Success;
		}

		public static ScanResult ReadQuotedString(ICharReader reader, StringBuilder builder, StringBuilder hexBuffer, bool singleLine)
		{
			bool escaped = false;
			bool inUnicode = false;
			// Passing a buffer lets callers reuse one across strings; otherwise a fresh one is
			// made.
			if (hexBuffer == null)
			{
				hexBuffer = new StringBuilder();
			}
			while (true)
			{
				char c = reader.ReadChar();
				if (reader.IsEof)
				{
					return ScanResult.EndOfInput;
				}
				if (singleLine)
				{
					if (c == '\r')
					{
						return ScanResult.NewLineInString;
					}
					if (c == '\n')
					{
						return ScanResult.NewLineInString;
					}
				}
				if (inUnicode)
				{
					ScanResult result = TextParser.AppendHexDigit(c, builder, hexBuffer, out inUnicode);
					if (result != ScanResult.Success)
					{
						return result;
					}
				}
				else if (c == '\\' && !escaped)
				{
					// escaped lasts only for the next character, so \\ yields one backslash and a
					// following quote still closes the string.
					escaped = true;
				}
				else if (escaped)
				{
					switch (c)
					{
					case '\'':
						builder.Append('\'');
						break;
					case '"':
						builder.Append('"');
						break;
					// Uppercase U starts the same four-digit sequence as lowercase u.
					case 'U':
						inUnicode = true;
						break;
					default:
						if (c != '/')
						{
							switch (c)
							{
							case 'b':
								builder.Append('\b');
								break;
							case 'f':
								builder.Append('\f');
								break;
							default:
								if (c != '\\')
								{
									return ScanResult.InvalidEscape;
								}
								builder.Append('\\');
								break;
							case 'n':
								builder.Append('\n');
								break;
							case 'r':
								builder.Append('\r');
								break;
							case 's':
								return ScanResult.InvalidEscape;
							case 't':
								builder.Append('\t');
								break;
							case 'u':
								inUnicode = true;
								break;
							}
						}
						else
						{
							builder.Append('/');
						}
						break;
					}
					escaped = false;
				}
				else
				{
					if (c == '"')
					{
						if (inUnicode)
						{
							return TextParser.AppendUnicodeChar(builder, hexBuffer, false);
						}
						return ScanResult.Success;
					}
					// When singleLine is false, raw CR and LF are kept literally.
					builder.Append(c);
				}
			}
		}

		/// <summary>
		/// Collects letters only, and char.IsLetter counts non-ASCII letters too. It always returns
		/// Success, and the stopping character is consumed.
		/// </summary>
		public static ScanResult ReadWord(ICharReader reader, StringBuilder builder)
		{
			while (true)
			{
				char c = reader.ReadChar();
				if (!char.IsLetter(c))
				{
					break;
				}
				builder.Append(c);
			}
			return ScanResult.Success;
		}

		/// <summary>
		/// The caller must already have consumed the comment opener. Block mode ends after a '*' is
		/// immediately followed by '/'. Line mode ends after CR or LF, so with CRLF the LF is left
		/// for the next read. Both modes return EndOfInput if input runs out first.
		/// </summary>
		public static ScanResult SkipComment(ICharReader reader, bool blockComment)
		{
			if (blockComment)
			{
				char c = '\0';
				char previous = '\0';
				while (!reader.IsEof)
				{
					c = reader.ReadChar();
					if (c == '/' && previous == '*')
					{
						return ScanResult.Success;
					}
					previous = c;
				}
				return ScanResult.EndOfInput;
			}
			while (!reader.IsEof)
			{
				char c = reader.ReadChar();
				if (c == '\r' || c == '\n')
				{
					return ScanResult.Success;
				}
			}
			return ScanResult.EndOfInput;
		}

		/// <summary>
		/// These are the characters whose presence sends EscapeString down its rewriting path.
		/// </summary>
		private static readonly char[] EscapeChars = new char[]
		{
			'"',
			'\\',
			'\b',
			'\t',
			'\r',
			'\n',
			'\f'
		};
	}
}
