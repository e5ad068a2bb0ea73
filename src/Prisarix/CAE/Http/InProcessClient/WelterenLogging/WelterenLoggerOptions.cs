/*
 * Formatting switches the console logger reads on every entry; all prefixes are off by default.
 */
namespace Prisarix.CAE.Http.InProcessClient.WelterenLogging;

public sealed class WelterenLoggerOptions
{
	public bool   IncludeCategory  { get; set; } = false;
	public bool   IncludeLogLevel  { get; set; } = false;
	public bool   IncludeTimestamp { get; set; } = false;
	public string TimestampFormat  { get; set; } = "yyyy-MM-dd HH:mm:ss";
}
