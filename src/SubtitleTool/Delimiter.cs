/*
 * Column separators for subtitle files; each value is the separator's char code, which
 * SubtitleDataSet casts back to a char.
 */
namespace SubtitleTool
{
	public enum Delimiter
	{
		Tab = '\t',
		Semicolon = ';',
		Comma = ',',
		Caret = '^',
		Pipe = '|'
	}
}
