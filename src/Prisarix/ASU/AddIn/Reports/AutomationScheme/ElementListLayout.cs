using System;
using System.Collections.Immutable;
using System.Linq;
using Prisarix.Acad;
using Prisarix.ASU.AddIn.Localization;
using Prisarix.ASU.AddIn.Reports.Sheets;
using Prisarix.Platform.Localization;

namespace Prisarix.ASU.AddIn.Reports.AutomationScheme;

/// <summary>
/// Перечень элементов по <i>ГОСТ 2.106-2019, раздел 12.20</i> на листах формата A3: две таблицы располагают
/// рядом на каждом листе; заголовок таблицы имеет высоту 15 мм; графы таблиц отделены вертикальными линиями.
/// </summary>
public static class ElementListLayout
{
    /// <summary>Ширина графы "Поз. обозначение" по ГОСТ 2.106-2019, пункт 12.20.2.2.11.</summary>
    private const double PositionWidth = 20;
    /// <summary>Ширина графы "Наименование" по ГОСТ 2.106-2019, пункт 12.20.2.2.11.</summary>
    private const double NameWidth = 110;
    /// <summary>Ширина графы "Кол." по ГОСТ 2.106-2019, пункты 12.20.7.2 и 12.20.7.3.</summary>
    private const double QuantityWidth = 10;
    /// <summary>Ширина графы "Примечание" по ГОСТ 2.106-2019, пункт 12.20.2.2.11.</summary>
    private const double NoteWidth = 45;
    /// <summary>Левый край графы "Наименование".</summary>
    private const double NameLeft = PositionWidth;
    /// <summary>Левый край графы "Кол.", между графами "Наименование" и "Примечание".</summary>
    private const double QuantityLeft = PositionWidth + NameWidth;
    /// <summary>Левый край графы "Примечание".</summary>
    private const double NoteLeft = QuantityLeft + QuantityWidth;
    /// <summary>Ширина таблицы — вдоль основной надписи.</summary>
    private const double TableWidth = PositionWidth + NameWidth + QuantityWidth + NoteWidth;
    /// <summary>Высота заголовка таблицы <i>ГОСТ 2.106-2019, пункт 12.20.2.1.14</i>.</summary>
    private const double HeaderHeight = 15;
    /// <summary>Высота строки таблицы.</summary>
    private const double RowHeight = 8;
    /// <summary>Левые края двух таблиц на листе.</summary>
    private static readonly ImmutableArray<double> TableLefts = ImmutableArray.Create(25.0, 225.0);

    /// <summary>
    /// Разбивает группы устройств на листы: на каждом листе две таблицы, при нехватке строк начинается новая
    /// таблица; строки группы переносятся в следующую таблицу блоками, перед новой группой оставляется пустая строка.
    /// </summary>
    public static ImmutableArray<SheetCanvas> Pages(
        ImmutableArray<ElementListGroup> groups, SheetText text, int firstNumber)
    {
        // Pages measure text with text.WidthOf, so it must be set before any layout.
        Guard.ThrowIf.Argument.IsNull(text.WidthOf, "text");
        var title = LocalizationManagerExtension.GetLocalizedString(AsuAddinLocalizationDictionary.ПереченьЭлементов);
        var tableTop = A3Sheet.TopUnder(title);
        // Rows per table are what fits under the title after the header and a 65 mm bottom
        // reserve, rounded down.
        var rows = (int)((tableTop - HeaderHeight - 65) / RowHeight);
        var tables = Tables(groups, rows, text.WidthOf);
        var pages = ImmutableArray.CreateBuilder<SheetCanvas>();
        // Each page takes as many tables as there are table positions; a last page with one table
        // leaves the second position empty.
        for (int at = 0; at < tables.Length; at += TableLefts.Length)
        {
            // Sheets are numbered consecutively from firstNumber.
            var canvas = new SheetCanvas(firstNumber + pages.Count);
            canvas.Title(title, text.Height);
            for (int column = 0; column < TableLefts.Length && at + column < tables.Length; column++)
                new ListTable(canvas, TableLefts[column], tableTop, text).Draw(rows, tables[at + column]);
            pages.Add(canvas);
        }
        return pages.ToImmutable();
    }

    /// <summary>
    /// Таблицы с началом на новом столбце <i>ГОСТ 2.106-2019, подпункт 12.20.2.1.22.3</i>.
    /// </summary>
    private static ImmutableArray<ImmutableArray<ListRow>> Tables(
        ImmutableArray<ElementListGroup> groups, int rows, Func<string, double> measure)
    {
        var tables = ImmutableArray.CreateBuilder<ImmutableArray<ListRow>>();
        var rowsOfTable = ImmutableArray.CreateBuilder<ListRow>();
        foreach (var group in groups)
        {
            var first = true;
            foreach (var block in BlocksOf(group, measure))
            {
                // Only the first block of a group that does not start a table gets a blank
                // separator row.
                var unbroken = first && rowsOfTable.Count > 0;
                first = false;
                // A block that will not fit with its separator starts a new table; the separator
                // is dropped there since a fresh table needs none.
                if (rowsOfTable.Count > 0 && rowsOfTable.Count + (unbroken ? 1 : 0) + block.Length > rows)
                {
                    tables.Add(rowsOfTable.ToImmutable());
                    rowsOfTable.Clear();
                    unbroken = false;
                }
                if (unbroken)
                    rowsOfTable.Add(Blank);
                // A block longer than a whole table still splits row by row, so no row is lost.
                foreach (var row in block)
                {
                    if (rowsOfTable.Count == rows)
                    {
                        tables.Add(rowsOfTable.ToImmutable());
                        rowsOfTable.Clear();
                    }
                    rowsOfTable.Add(row);
                }
            }
        }
        // An empty group list yields no tables and so no pages.
        if (rowsOfTable.Count > 0)
            tables.Add(rowsOfTable.ToImmutable());
        return tables.ToImmutable();
    }

    /// <summary>
    /// Блоки строк группы: заголовок и примечание вместе с первым устройством, затем по блоку на каждое устройство.
    /// </summary>
    private static System.Collections.Generic.IEnumerable<ImmutableArray<ListRow>> BlocksOf(
        ElementListGroup group, Func<string, double> measure)
    {
        var heading = Enumerable.Concat(
            LinesOf(group.Title, measure).Select(TitleRow),
            LinesOf(group.Note, measure).Select(HeadingRow)).ToImmutableArray();
        // The group heading travels with the first entry so a title never ends a table alone.
        foreach (var entry in group.Entries)
        {
            heading = heading.AddRange(RowsOf(entry, measure));
            yield return heading;
            heading = ImmutableArray<ListRow>.Empty;
        }
        // A group without entries still emits its heading rows.
        if (!heading.IsEmpty)
            yield return heading;
    }

    /// <summary>
    /// Two millimetres are kept out of the column width as padding; empty text gives no lines.
    /// </summary>
    private static ImmutableArray<string> LinesOf(string text, Func<string, double> measure) =>
        text.Length > 0 ? WordWrap.Of(text, NameWidth - 2, measure) : ImmutableArray<string>.Empty;

    /// <summary>
    /// Строки устройства: первая с позиционным обозначением, количеством и первой частью наименования, остальные —
    /// продолжением наименования.
    /// </summary>
    private static System.Collections.Generic.IEnumerable<ListRow> RowsOf(
        ElementListEntry entry, Func<string, double> measure)
    {
        var lines = WordWrap.Of(entry.Name, NameWidth - 2, measure);
        var quantity = entry.Quantity.ToString(System.Globalization.CultureInfo.InvariantCulture);
        // lines[0] assumes WordWrap returns at least one line, even for an empty name.
        yield return new ListRow((table, y) => table.Entry(entry.Position, lines[0], quantity, y));
        // Each continuation line captures its own text for the deferred row.
        foreach (var line in lines.Skip(1))
            yield return new ListRow((table, y) => table.Name(line, y));
    }

    private static ListRow TitleRow(string line) => new(
        (table, y) => table.Title(line, y)
    );

    private static ListRow HeadingRow(string line) => new(
        (table, y) => table.Heading(line, y)
    );

    /// <summary>
    /// Таблица на листе: рамка и линии делят таблицу на графы, в заголовке — наименования граф.
    /// </summary>
    private sealed class ListTable
    {
        /// <summary>Зазор между текстом заголовка группы и чертой подчёркивания.</summary>
        private const double UnderlineGap = 1;

        private readonly SheetCanvas _canvas;
        private readonly double _left;
        private readonly double _top;
        private readonly SheetText _text;

        public ListTable(SheetCanvas canvas, double left, double top, SheetText text)
        {
            Guard.ThrowIf.Argument.IsNull(canvas, "canvas");
            Guard.ThrowIf.Argument.IsNull(text.WidthOf, "text");
            _canvas = canvas;
            _left = left;
            _top = top;
            _text = text;
        }

        private double NameCenter => _left + NameLeft + NameWidth / 2d;

        public void Draw(int rows, ImmutableArray<ListRow> content)
        {
            var headerBottom = _top - HeaderHeight;
            // The table always draws all rows, whether filled or not.
            var tableBottom = headerBottom - rows * RowHeight;
            _canvas.Rectangle(_left, tableBottom, _left + TableWidth, _top);
            foreach (var divider in Dividers)
                _canvas.Line(_left + divider, tableBottom, _left + divider, _top);
            for (int at = 0; at < rows; at++)
                _canvas.Line(_left, headerBottom - at * RowHeight, _left + TableWidth, headerBottom - at * RowHeight);
            Header(0, PositionWidth, LocalizationManagerExtension.GetLocalizedString(AsuAddinLocalizationDictionary.ПозОбозначение));
            Header(NameLeft, NameWidth, LocalizationManagerExtension.GetLocalizedString(AsuAddinLocalizationDictionary.Наименование));
            Header(QuantityLeft, QuantityWidth, LocalizationManagerExtension.GetLocalizedString(AsuAddinLocalizationDictionary.Кол));
            Header(NoteLeft, NoteWidth, LocalizationManagerExtension.GetLocalizedString(AsuAddinLocalizationDictionary.Примечание));
            // Row text is placed at the middle of its row: half a row below the row's top line.
            for (int at = 0; at < content.Length; at++)
                content[at](this, headerBottom - (at + 0.5) * RowHeight);
        }

        public void Entry(string position, string name, string quantity, double y)
        {
            Guard.ThrowIf.Argument.IsNull(position, "position");
            Guard.ThrowIf.Argument.IsNull(name, "name");
            Guard.ThrowIf.Argument.IsNull(quantity, "quantity");
            Cell(_left + 1, y, position, PositionWidth, RpAlign.Left);
            Name(name, y);
            // Quantity is anchored 5 mm into its 10 mm column, its centre, with centred alignment.
            Cell(_left + QuantityLeft + 5, y, quantity, QuantityWidth, RpAlign.Center);
        }

        public void Name(string line, double y)
        {
            Guard.ThrowIf.Argument.IsNull(line, "line");
            Cell(_left + NameLeft + 1, y, line, NameWidth, RpAlign.Left);
        }

        public void Heading(string line, double y)
        {
            Guard.ThrowIf.Argument.IsNull(line, "line");
            Cell(NameCenter, y, line, NameWidth, RpAlign.Center);
        }

        /// <summary>
        /// Заголовок группы: строка по центру графы "Наименование", подчёркнутая чертой длиной в ширину текста.
        /// </summary>
        public void Title(string line, double y)
        {
            Guard.ThrowIf.Argument.IsNull(line, "line");
            Heading(line, y);
            var fit = HeightIn(line, NameWidth);
            // Half the drawn width: natural width scaled by the fitted height over the nominal
            // height.
            var width = _text.WidthOf(line) * fit / _text.Height / 2;
            // The underline sits half the text height plus the gap below the row centre.
            var rule = y - fit / 2 - UnderlineGap;
            _canvas.Line(NameCenter - width, rule, NameCenter + width, rule);
        }

        private void Header(double left, double width, string title)
        {
            var lines = WordWrap.Of(title, width - 2, _text.WidthOf);
            // All header lines share the smallest fitted height so a wrapped title uses one size.
            double height = lines.Min(line => HeightIn(line, width));
            for (int at = 0; at < lines.Length; at++)
                _canvas.Label(_left + left + width / 2, _top - HeaderHeight * (at + 1) / (lines.Length + 1),
                    lines[at], height, RpAlign.Center);
        }

        /// <summary>
        /// Текст графы: длинный текст уменьшается по высоте, не сдвигаясь с места в графе.
        /// </summary>
        private void Cell(double x, double y, string text, double width, RpAlign align)
        {
            // Empty text draws nothing.
            if (text.Length > 0)
                _canvas.Label(x, y, text, HeightIn(text, width), align);
        }

        private double HeightIn(string text, double width)
        {
            var natural = _text.WidthOf(text);
            // Text wider than the column minus padding is shrunk proportionally; e.g. 216 mm
            // natural in the 110 mm column gives height times 108/216, half size.
            return natural > width - 2 ? _text.Height * (width - 2) / natural : _text.Height;
        }
    }

    /// <summary>
    /// Строка таблицы: деталь перечня, выведенная в графы таблицы на уровне строки.
    /// </summary>
    private delegate void ListRow(ListTable table, double y);

    private static readonly ImmutableArray<double> Dividers = ImmutableArray.Create(
        PositionWidth, QuantityLeft, NoteLeft);

    /// <summary>
    /// Пустая строка перед новой группой.
    /// </summary>
    private static readonly ListRow Blank = new((ListTable _, double _) => { });
}
