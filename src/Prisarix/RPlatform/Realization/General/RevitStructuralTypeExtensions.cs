/*
 * Maps each member of the platform-neutral RevitStructuralType enum to Revit's StructuralType by
 * name, case by case. The two enums therefore do not need to share numeric values.
 */
using System;
using Autodesk.Revit.DB.Structure;
using Prisarix.RBim.RPlatform.General;

namespace Prisarix.RPlatform.Realization.General
{
    internal static class RevitStructuralTypeExtensions
    {
        public static StructuralType GetRevitStructuralType(this RevitStructuralType structuralType)
        {
            switch (structuralType)
            {
                case RevitStructuralType.Beam:
                    return StructuralType.Beam;
                case RevitStructuralType.Brace:
                    return StructuralType.Brace;
                case RevitStructuralType.Column:
                    return StructuralType.Column;
                case RevitStructuralType.Footing:
                    return StructuralType.Footing;
                case RevitStructuralType.NonStructural:
                    return StructuralType.NonStructural;
                case RevitStructuralType.UnknownFraming:
                    return StructuralType.UnknownFraming;
                default:
                    // Any value with no case, including a number cast into the enum that names no
                    // member, throws ArgumentOutOfRangeException carrying that value.
                    throw new ArgumentOutOfRangeException(nameof(structuralType), structuralType, null);
            }
        }
    }
}
