/*
 * Holds the text fields of an error report. All of them start as empty strings, so callers can
 * append to them without checking for null.
 */
namespace Prisarix.Studio.Utils;
public sealed class ErrorInfo
{
    public string Summary { get; set; }
    public string Environment { get; set; }
    public string Description { get; set; }
    public ErrorInfo()
    {
        Summary = string.Empty;
        Environment = string.Empty;
        Description = string.Empty;
        Comment = string.Empty;
    }
    public string Comment { get; set; }
}
