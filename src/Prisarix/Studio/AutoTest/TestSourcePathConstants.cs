/*
 * Placeholders in angle brackets that a test source path may contain. Each one carries a
 * ParserAttribute naming the parser type that produces its replacement text.
 */
namespace Prisarix.Studio.AutoTest;

public static class TestSourcePathConstants
{
	[ParserAttribute(typeof(AppNameParser))]
	public const string AppName = "<AppName>";

	[ParserAttribute(typeof(CadPrefxiParser))]
	public const string CadPrefix = "<CadPrefix>";

	[ParserAttribute(typeof(LogDirParser))]
	public const string LogDir = "<LogDir>";

	[ParserAttribute(typeof(TestBoxPathParser))]
	public const string TestBoxPath = "<TestBoxPath>";
}
