/*
 * Supplies System.Type values, the kind IRevitElement.GetBoundingBoxIntersectingElements takes in
 * matchingTypes.
 */
using System;

namespace Prisarix.RBim.RPlatform.General
{
    public interface IElementTypeObjects
    {
        Type FabricationPart { get; } 
        Type CeilingAndFloor { get; }
    }
}
