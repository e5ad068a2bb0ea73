/*
 * Creates a new CAD document from sheets laid out by a function the caller supplies. Create
 * resolves the text style and its height, opens the document, loads the style and gets the model
 * page. It then hands the caller a SheetText for measuring text and passes the resulting sheets to
 * the drawer, scaled by the paper scale. Finally it zooms to show everything.
 */
using System;
using System.Collections.Immutable;
using Prisarix.Acad;
using Prisarix.Acad.Interop.NativeComponent;
using Prisarix.Acad.Net;
using Prisarix.Utils;

namespace Prisarix.ASU.AddIn.Reports.Sheets;

/// <summary>
///     Создаёт в AutoCAD чертёж, который нарисовали участками. Каждый кладётся на свой лист
///     формата А3, и участки её <see cref="SheetCanvas.Left" /> указывают, какой.
/// </summary>
[Component]
public sealed class SheetDocument : ISheetDocument
{
    private readonly IAcadReportService _reportService;
    private readonly ICwDatabaseInfo _databaseInfo;
    private readonly ICwCadFontManager _fontManager;
    private readonly IAcadArxService _arxService;
    private readonly ISheetDrawer _drawer;
    private readonly IWoAttributeManager _attributeManager;

    public SheetDocument(IAcadReportService reportService, ICwDatabaseInfo databaseInfo, ICwCadFontManager fontManager, IAcadArxService arxService, ISheetDrawer drawer, IWoAttributeManager attributeManager)
    {
        Guard.ThrowIf.Argument.IsNull(reportService);
        Guard.ThrowIf.Argument.IsNull(databaseInfo);
        Guard.ThrowIf.Argument.IsNull(fontManager);
        Guard.ThrowIf.Argument.IsNull(arxService);
        Guard.ThrowIf.Argument.IsNull(drawer);
        Guard.ThrowIf.Argument.IsNull(attributeManager);
        _reportService = reportService;
        _databaseInfo = databaseInfo;
        _fontManager = fontManager;
        _arxService = arxService;
        _drawer = drawer;
        _attributeManager = attributeManager;
    }

    public void Create(string styleName, Func<SheetText, ImmutableArray<SheetDrawing>> arrange)
    {
        Guard.ThrowIf.Argument.IsNull(styleName);
        Guard.ThrowIf.Argument.IsNull(arrange);

        var style = _reportService.GetTextStyle(styleName);
        var height = _reportService.GetTextHeight(styleName);
        // The document is disposed when Create returns, including on the early return below.
        using var document = _reportService.MakeDocument();
        _reportService.LoadTextStyleToCurrentDocument(style);
        var page = document.MakePageModalSpace(string.Empty);
        // Without a page, the layout function is never called and nothing is drawn.
        if (page is null)
        {
            return;
        }

        // Paper scale is set to 1 before the layout runs, and its unit factor is read only
        // afterwards. That factor then multiplies the text height and every coordinate.
        _databaseInfo.SetPaperScale(1);
        var sheets = arrange(new SheetText(height,
            text => TextWidths.WidthOf(_fontManager, text, style, height)));
        var scale = _databaseInfo.GetPaperScaleToUnit();
        _attributeManager.SetCurrentTextStyle(style, height * scale);
        _drawer.Draw(page, sheets, style, scale);
        _arxService.zoomAll();
    }
}
