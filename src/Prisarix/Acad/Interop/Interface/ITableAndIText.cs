/*
 * Declares two native-bound contracts marked with NativeAPI. One is a table that extends IBlock
 * with row and column counts, cell text, sizes, alignment, spans and grid-line modes. The other is
 * a text widget that extends IWidget with lines, style, alignment and measurement. Most setters
 * report status through ErrCode, while getters return values directly or, for strings, through out
 * parameters. Each string parameter is marshaled as a CStr, and input strings also carry Ref.
 */
using Prisarix.Acad.Interop.Dto;
using Prisarix.NativeWrappersGenerator;
using Prisarix.NativeWrappersGenerator.MarshalAsPrisarixAttribute;

namespace Prisarix.Acad.Interop.Interface;

[NativeAPI]
public interface ITable : IBlock
{
    ErrCode AddRow();

    ErrCode AddCol();

    int GetRowCount();

    int GetColCount();

    /// <summary>
    /// Cells are addressed by row index, then column index, and the outcome comes back as ErrCode.
    /// </summary>
    ErrCode SetCellText(int rowInd, int colInd, [MarshalAsPrisarixString(NativeStringType.CStr), Ref] string value);

    /// <summary>
    /// No status is returned here; the text arrives only through the out string.
    /// </summary>
    void GetCellText(int rowInd, int colInd, [MarshalAsPrisarixString(NativeStringType.CStr)] out string text);

    double GetCellPadding();

    ErrCode SetColWidth(int colInd, double value);

    double GetColWidth(int colInd);

    ErrCode SetRowHeight(int rowInd, double value);

    double GetRowHeight(int rowInd);

    ErrCode SetRowAlign(int rowInd, RpAlign value);

    ErrCode SetColAlign(int colInd, RpAlign value);

    /// <summary>
    /// Takes the anchor cell's row and column first, then how many rows and columns the span
    /// covers.
    /// </summary>
    ErrCode SetCellSpan(int rowInd, int colInd, int rowSpan, int colSpan);

    ErrCode SetHorisontalLineDrawMode(bool mode);

    bool GetHorisontalLineDrawMode();

    ErrCode SetVerticalLineDrawMode(bool mode);

    bool GetVerticalLineDrawMode();

    ErrCode Update();

    /// <summary>
    /// Style and height are set per row, through rowId.
    /// </summary>
    ErrCode SetTextStyle(int rowId, [MarshalAsPrisarixString(NativeStringType.CStr), Ref] string style);

    ErrCode SetTextHeight(int rowId, double height);
}

[NativeAPI]
public interface IText : IWidget
{
    ErrCode SetPos(Point2Dto point2Dto);

    ErrCode AddLine([MarshalAsPrisarixString(NativeStringType.CStr), Ref] string value);

    ErrCode AddLine(double value);

    ErrCode AddLine(int value);

    ErrCode SetText([MarshalAsPrisarixString(NativeStringType.CStr), Ref] string value);

    ErrCode AddSeparator();

    ErrCode Clear();

    double GetWidth();

    double GetHeight();

    ErrCode SetHeight(double value);

    ErrCode SetStyle([MarshalAsPrisarixString(NativeStringType.CStr), Ref] string style);

    ErrCode SetAlign(RpAlign align);

    ErrCode Underline(bool flag);

    /// <summary>
    /// Measures a given string rather than the widget's own text.
    /// </summary>
    double GetStringWidth([MarshalAsPrisarixString(NativeStringType.CStr), Ref] string textStr);

    double GetBorderWidth();

    void GetOriginalText([MarshalAsPrisarixString(NativeStringType.CStr)] out string text);

    void SetOriginalText([MarshalAsPrisarixString(NativeStringType.CStr), Ref] string value);
}
