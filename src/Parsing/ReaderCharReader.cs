/*
 * Adapts a TextReader to ICharReader one character at a time, keeping a 1-based line and column
 * that ReadChar advances. CurrentChar and IsEof describe the last read, while IsEmpty peeks ahead
 * without consuming anything.
 */
using System;
using System.IO;

namespace Parsing
{
	internal class ReaderCharReader : ICharReader
	{
		private readonly TextReader reader;

		private int line;

		private int lineOffset;

		private char currentChar;

		private bool isEof;

		public char CurrentChar
		{
			get
			{
				return this.currentChar;
			}
		}

		public bool IsEmpty
		{
			get
			{
				// Peek reports what comes next, so this means nothing is left after the current
				// character, not that the source was empty from the start.
				return this.reader.Peek() == -1;
			}
		}

		public bool IsEof
		{
			get
			{
				return this.isEof;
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

		public ReaderCharReader(TextReader reader)
		{
			if (reader == null)
			{
				throw new ArgumentNullException("reader");
			}
			this.reader = reader;
			this.line = 1;
			this.lineOffset = 1;
			this.currentChar = '\0';
			this.isEof = false;
		}

		public char ReadChar()
		{
			int value = this.reader.Read();
			// At end of input CurrentChar becomes '\0' and the line counters stay where they were.
			this.isEof = (value == -1);
			if (this.isEof)
			{
				this.currentChar = '\0';
			}
			else
			{
				this.currentChar = (char)value;
				// Only LF starts a new line; CR counts as an ordinary column, so CRLF bumps the
				// offset once before the line changes.
				if (this.currentChar == '\n')
				{
					this.lineOffset = 1;
					this.line++;
				}
				else
				{
					this.lineOffset++;
				}
			}
			return this.currentChar;
		}
	}
}
