/*
 * Table wrapper that inherits everything from RpBlock, including position, child widgets and
 * factory methods, and adds table members. Each table member forwards its row and column indexes
 * and values unchanged to the native table. This class does no range checks of its own.
 */
using Prisarix.Acad;
using Prisarix.Acad.Interop.Interface;
using Prisarix.Utils;

namespace Prisarix.Cad.Impl.AcadReportModel
{
    /// <summary>
    /// The same native object is held twice: as IBlock in the base class and as ITable here.
    /// </summary>
    public sealed class RpTable : RpBlock, IRpTable
    {
        private readonly ITable _table;

        public RpTable(ITable table) : base(table)
        {
            // The base constructor runs first and already rejects null, so this check only repeats
            // that rule.
            Guard.ThrowIf.Argument.IsNull(table, nameof(table));

            _table = table;
        }

        public void AddRow()
        {
            _table.AddRow();
        }

        public void AddCol()
        {
            _table.AddCol();
        }

        public int GetRowCount()
        {
            return _table.GetRowCount();
        }

        public int GetColCount()
        {
            return _table.GetColCount();
        }

        public void SetCellText(int rowInd, int colInd, string value)
        {
            _table.SetCellText(rowInd, colInd, value);
        }

        public string GetCellText(int rowIng, int colInd)
        {
            // Cell text comes back through an out parameter.
            _table.GetCellText(rowIng, colInd, out string value);
            return value;
        }

        public double GetCellPadding()
        {
            return _table.GetCellPadding();
        }

        public void SetColWidth(int colInd, double value)
        {
            _table.SetColWidth(colInd, value);
        }

        public double GetColWidth(int colInd)
        {
            return _table.GetColWidth(colInd);
        }

        public void SetRowHeight(int rowIng, double value)
        {
            _table.SetRowHeight(rowIng, value);
        }

        public double GetRowHeight(int rowIng)
        {
            return _table.GetRowHeight(rowIng);
        }

        public void SetRowAlign(int rowIng, RpAlign value)
        {
            _table.SetRowAlign(rowIng, value);
        }

        public void SetColAlign(int colInd, RpAlign value)
        {
            _table.SetColAlign(colInd, value);
        }

        public void SetCellSpan(int rowIng, int colInd, int rowSpan, int colSpan)
        {
            // The row and column give the starting cell; the row and column spans are passed to
            // the native table unchanged.
            _table.SetCellSpan(rowIng, colInd, rowSpan, colSpan);
        }

        public void SetHorisontalLineDrawMode(bool isHoris)
        {
            _table.SetHorisontalLineDrawMode(isHoris);
        }

        public bool GetHorisontalLineDrawMode()
        {
            return _table.GetHorisontalLineDrawMode();
        }

        public void SetVerticalLineDrawMode(bool isVert)
        {
            _table.SetVerticalLineDrawMode(isVert);
        }

        public bool GetVerticalLineDrawMode()
        {
            return _table.GetVerticalLineDrawMode();
        }

        public void Update()
        {
            _table.Update();
        }

        public void SetTextStyle(int rowId, string style)
        {
            // Style and height are set per row id, not per cell.
            _table.SetTextStyle(rowId, style);
        }

        public void SetTextHeight(int rowId, double height)
        {
            _table.SetTextHeight(rowId, height);
        }
    }
}
