/*
 * A text widget built line by line from strings, numbers or separators, or set whole. It reports
 * its actual size and string widths, and takes a height, style, alignment and underline.
 */
namespace Prisarix.Acad;

public interface IRpText : IRpWidget
{
    void AddLine(string value);
    void AddLine(double value);
    void AddLine(int value);

    void SetText(string value);
    string OriginalText { get; set; }

    void AddSeparator();
    void Clear();

    double ActualWidth { get; }
    double ActualHeight { get; }

    void SetHeight(double height);
    void SetStyle(string styleName);
    void SetAlign(RpAlign align);
    void Underline(bool isUnderline);

    double GetStringWidth(string textStr);
    double GetBorderWidth();
}
