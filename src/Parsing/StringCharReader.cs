/*
 * Implements ICharReader over an in-memory string with a cursor that starts at -1, so the first
 * ReadChar lands on index 0. A null string is treated as length 0, and IsEmpty reflects the whole
 * string, not what is left.
 */
namespace Parsing
{
	internal class StringCharReader : ICharReader
	{
		private readonly string text;

		private int line;

		private int lineOffset;

		private readonly int length;

		private int position;

		public char CurrentChar
		{
			get
			{
				// Before the first ReadChar and after the end, the cursor is out of range and '\0'
				// is returned.
				if (this.position >= 0 && this.position < this.length)
				{
					return this.text[this.position];
				}
				return '\0';
			}
		}

		public bool IsEmpty
		{
			get
			{
				return string.IsNullOrEmpty(this.text);
			}
		}

		public bool IsEof
		{
			get
			{
				return this.position >= this.length;
			}
		}

		public int Line
		{
			get
			{
				return this.line;
			}
		}

		public int LineOffset
		{
			get
			{
				return this.lineOffset;
			}
		}

		public StringCharReader(string text)
		{
			this.text = text;
			this.length = (string.IsNullOrEmpty(text) ? 0 : text.Length);
			this.line = 1;
			this.lineOffset = 1;
			this.position = -1;
		}

		public char ReadChar()
		{
			// The cursor stops at length, so repeated reads at the end keep returning '\0' and
			// never move past it.
			if (!this.IsEof)
			{
				this.position++;
			}
			if (this.position >= this.length)
			{
				return '\0';
			}
			if (this.text[this.position] == '\n')
			{
				this.lineOffset = 1;
				this.line++;
			}
			else
			{
				this.lineOffset++;
			}
			return this.text[this.position];
		}
	}
}
