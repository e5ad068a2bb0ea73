/*
 * Holds the input for one section of the structural scheme, which the layout reads to title its
 * sheets and box its controllers, modules and cabinet links.
 */
using System.Collections.Immutable;

using Prisarix.ASU.AddIn.Reports.Sheets;


namespace Prisarix.ASU.AddIn.Reports.StructuralScheme;


public sealed class StructuralSection
{
   public StructuralSection(string title, string cabinet, ImmutableArray<StructuralController> controllers,
                             ImmutableArray<CabinetLink> links)
   {
      Guard.ThrowIf.Argument.IsNull(title);
      Guard.ThrowIf.Argument.IsNull(cabinet);
      Title = title;
      Cabinet = cabinet;
      Controllers = controllers;
      Links = links;
   }


   public string Title { get; }

   /// <summary>
   /// An empty cabinet name draws no cabinet label on the parts.
   /// </summary>
   public string Cabinet { get; }

   public ImmutableArray<StructuralController> Controllers { get; }

   public ImmutableArray<CabinetLink> Links { get; }
}
