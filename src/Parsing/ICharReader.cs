/*
 * A source of characters read singly, with IsEof marking the end.
 */
namespace Parsing
{
	internal interface ICharReader
	{
		bool IsEof { get; }

		char ReadChar();
	}
}
