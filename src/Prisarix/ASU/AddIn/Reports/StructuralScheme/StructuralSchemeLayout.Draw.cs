using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;

using Prisarix.ASU.AddIn.Localization;
using Prisarix.ASU.AddIn.Reports.Sheets;
using Prisarix.Platform.Localization;


namespace Prisarix.ASU.AddIn.Reports.StructuralScheme;


/// <summary>
/// The structural scheme report: what is built from what, per <see cref="StructuralSection"/>, as a grid
/// with the ports of the modules and the cabinet links (<see cref="StructuralColumn"/>,
/// <see cref="TierGeometry"/>). When the section does not fit one sheet, the column flow is divided into
/// parts (<see cref="StructuralTier"/>).
/// </summary>
public static class StructuralSchemeLayout
{
   /// <summary>
   /// Lays the structural scheme out into the page boxes: the sections in order, the modules and the
   /// controllers in the order of the document; on the sheet, the sheet numbering.
   /// </summary>
   public static ImmutableArray<SheetDrawing> Arrange(ImmutableArray<StructuralSection> sections,
                                                        double textHeight, Func<string, double> measure)
   {
      Guard.ThrowIf.Argument.IsNull(measure);
      SheetText text = new(textHeight, measure);
      RowWidths rowWidths = new(measure);
      List<StructuralSheet> sheets = [];
      foreach (StructuralSection section in sections)
      {
         // A section with no controllers gets zero as its largest module count, so Max does not
         // throw on an empty sequence.
         SectionGeometry geometry =
            new(A3Sheet.TopUnder(section.Title),
                section.Controllers.Select(controller => controller.Modules.Length).DefaultIfEmpty().Max(),
                LinkLevels.Of(section));
         FieldRows rows = new(rowWidths, geometry.LinksInField);
         StructuralSheet? sheet = null;
         // Each controller first tries to keep its whole flow on the current sheet; only a flow
         // that fits nowhere there opens a fresh sheet.
         foreach (StructuralController controller in section.Controllers)
         {
            ImmutableArray<StructuralColumn> flow =
               StructuralColumn.Of(controller.Controller, null, geometry.FieldHeight, rows)
                               .AddRange(controller.Modules.SelectMany(module => StructuralColumn.Of(module, controller.Controller, geometry.FieldHeight, rows)));
            // A null sheet means the section has just started, so every section begins on a sheet
            // of its own.
            if (sheet is null || !sheet.MakeRoomFor(flow))
            {
               sheet = NewSheet(sheets, section, geometry, text);
            }

            foreach (StructuralColumn column in flow)
            {
               // Even on a fresh sheet a single column may not fit; it is then placed anyway,
               // because an empty part accepts any column.
               if (!sheet.MakeRoomFor(ImmutableArray.Create(column)))
               {
                  sheet = NewSheet(sheets, section, geometry, text);
               }

               sheet.Place(column);
            }
         }
      }

      // Sheets are built only after all are laid out, so each one knows the total sheet count.
      return sheets.Select(sheet => sheet.Build(sheets.Count)).ToImmutableArray();
   }


   private static StructuralSheet NewSheet(ICollection<StructuralSheet> sheets, StructuralSection section,
                                             SectionGeometry geometry, SheetText text)
   {
      // Sheet numbers start at one and follow the order in which sheets are opened.
      StructuralSheet sheet = new(sheets.Count + 1, section, geometry, text);
      sheets.Add(sheet);
      return sheet;
   }
}
