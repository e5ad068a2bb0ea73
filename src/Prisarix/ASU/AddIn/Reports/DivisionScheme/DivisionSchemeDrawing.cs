/*
 * Draws division scheme blocks into a sheet document under one fixed style name. The blocks are
 * laid out inside the document's callback because the text height and the width measure come from
 * that callback, and the arranged layout becomes the single drawing it returns.
 */
using Prisarix.ASU.AddIn.Reports.Sheets;
using Prisarix.Common.Guard;
using Prisarix.Studio.Utils;
using Prisarix.Utils;
using System.Collections.Immutable;

namespace Prisarix.ASU.AddIn.Reports.DivisionScheme;

[Component]
public sealed class DivisionSchemeDrawing : IDivisionSchemeDrawing
{
    private const string Style = "ASU_DIVISION_SCHEME_STYLE";

    private readonly ISheetDocument _document;
    public DivisionSchemeDrawing(ISheetDocument document)
    {
        Guard.ThrowIf.Argument.IsNull(document, nameof(document));
        _document = document;
    }
    public void Create(ImmutableArray<DivisionSchemeBlock> blocks)
    {
        _document.Create(Style, text =>
            [DivisionSchemeLayout.Arrange(blocks, text.Height, text.WidthOf).ToDrawing(text.Height)]);
    }
}
