using System.Collections.Generic;
using System.Collections.Immutable;

using Prisarix.ASU.AddIn.Localization;
using Prisarix.ASU.AddIn.Reports.Sheets;
using Prisarix.Platform.Localization;


namespace Prisarix.ASU.AddIn.Reports.StructuralScheme;


/// <summary>
/// The sheet of a section: the parts of the column flow are placed on it, and when the columns no longer
/// fit the width of the last part, a new part is added below.
/// </summary>
internal sealed class StructuralSheet
{
   private readonly SheetCanvas _canvas;

   private readonly StructuralSection _section;

   private readonly SheetText _text;

   private readonly List<StructuralTier> _tiers = [];


   public StructuralSheet(int number, StructuralSection section, SectionGeometry geometry, SheetText text)
   {
      Guard.ThrowIf.Argument.IsNull(section);
      Guard.ThrowIf.Argument.IsNull(geometry);
      _canvas = new SheetCanvas(number);
      _section = section;
      _text = text;
      // The first part always starts at the section top, under the title.
      _tiers.Add(new StructuralTier(section, geometry.LinksOverBoxes, geometry.Top, text));
   }


   /// <summary>Whether the columns fit the sheet — on the last level, and below if need be.</summary>
   public bool MakeRoomFor(ImmutableArray<StructuralColumn> columns)
   {
      StructuralTier last = _tiers[^1];
      if (last.Fits(columns))
      {
         return true;
      }

      StructuralTier below = last.Below();
      // A new part is added only if the columns fit its field height; otherwise the caller opens a
      // new sheet.
      if (!below.Holds(columns))
      {
         return false;
      }

      _tiers.Add(below);
      return true;
   }


   /// <summary>Places the column on the sheet.</summary>
   public void Place(StructuralColumn column)
   {
      _tiers[^1].Place(column);
   }


   /// <summary>Builds the sheet, for the sheet numbering.</summary>
   public SheetDrawing Build(int sheetCount)
   {
      // The title is drawn at build time, after every part is known.
      _canvas.Title(_section.Title, _text.Height);
      foreach (StructuralTier tier in _tiers)
      {
         tier.Draw(_canvas);
      }

      return _canvas.Build(sheetCount, AsuAddinLocalizationDictionary.СтруктурнаяСхема.GetLocalizedString(), _text.Height);
   }
}
