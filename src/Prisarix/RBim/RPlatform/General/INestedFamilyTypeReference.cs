/*
 * An element that also exposes the family symbol it refers to; IRevitDocument.GetNestedReference
 * returns it by id.
 */
using System;

namespace Prisarix.RBim.RPlatform.General
{
    public interface INestedFamilyTypeReference: IRevitElement, IEquatable<IRevitElement>
    {
        IRevitFamilySymbol FamilySymbol { get; }
    }
}
