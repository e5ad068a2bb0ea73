/*
 * Produces the structural scheme report by creating a sheet document under a fixed style name and
 * letting the layout arrange the given sections into sheet drawings.
 */
using System.Collections.Immutable;

using Prisarix.ASU.AddIn.Reports.Sheets;
using Prisarix.Utils;


namespace Prisarix.ASU.AddIn.Reports.StructuralScheme;


[Component]
public sealed class StructuralSchemeDrawing : IStructuralSchemeDrawing
{
   private readonly ISheetDocument _document;


   public StructuralSchemeDrawing(ISheetDocument document)
   {
      Guard.ThrowIf.Argument.IsNull(document);
      _document = document;
   }


   public void Create(ImmutableArray<StructuralSection> sections)
   {
      // The document supplies the text metrics, which decide column widths and where sheets break.
      _document.Create("ASU_STRUCTURAL_SCHEME_STYLE",
                       text => StructuralSchemeLayout.Arrange(sections, text.Height,
                                                              text.WidthOf));
   }
}
