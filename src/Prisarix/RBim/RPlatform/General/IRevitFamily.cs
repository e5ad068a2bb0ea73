/*
 * Family element listing its symbols, with a settable category id; IRevitFamilySymbol.Family gives
 * the reverse link.
 */
using System.Collections.Generic;
using System;

namespace Prisarix.RBim.RPlatform.General
{
    public interface IRevitFamily: IRevitElement, IEquatable<IRevitElement>
    {
        IEnumerable<IRevitFamilySymbol> FamilySymbols { get; }

        RevitFamilyPlacementType PlacementType { get;  }
        RevitElementId FamilyCategoryId { get; set; }
    }
}
