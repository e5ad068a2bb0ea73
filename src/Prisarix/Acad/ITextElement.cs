/*
 * A text with a settable string and a settable size.
 */
namespace Prisarix.Acad;

public interface ITextElement
{
    string Text { get; set; }
    double TextSize { get; set; }
}
