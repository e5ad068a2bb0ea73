/*
 * A table block that grows by adding rows and columns. It sets cell texts and spans, column
 * widths, row heights, row and column alignment, and text style and height per row. It also
 * switches whether horizontal and vertical lines are drawn, and has an Update call.
 */
namespace Prisarix.Acad;

public interface IRpTable: IRpBlock
{
    void AddRow();
    void AddCol();

    int GetRowCount();
    int GetColCount();

    void SetCellText(int row_ind, int col_ind, string value);
    string GetCellText(int row_ind, int col_ind);

    double GetCellPadding();
    void SetColWidth(int col_ind, double value);
    double GetColWidth(int col_ind);

    void SetRowHeight(int row_ind, double value);
    double GetRowHeight(int row_ind);
    void SetRowAlign(int row_ind, RpAlign value);
    void SetColAlign(int col_ind, RpAlign value);

    void SetCellSpan(int row_ind, int col_ind, int row_span, int col_span);

    void SetHorisontalLineDrawMode(bool isHoris);
    bool GetHorisontalLineDrawMode();
    void SetVerticalLineDrawMode(bool isVert);
    bool GetVerticalLineDrawMode();

    void Update();

    void SetTextStyle(int row_id, string style);
    void SetTextHeight(int row_id, double height);
}
