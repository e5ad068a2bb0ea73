/*
 * Attaches a child spatial element to the decomposition of a parent spatial element in either an
 * IFC4 or an IFC2x3 model. The parent's runtime class picks the branch. The child is cast with as
 * to the parent's schema, so a child from another schema arrives as null.
 */
using System;
using System.Linq;
using Xbim.Common;
using Xbim.Ifc4.ProductExtension;
using Xbim.Ifc4.Interfaces;

namespace Prisarix.IfcTools;

internal static class IfcSpatialStructureElementExtension
{
    public static void AddToSpatialDecompositionEx(this IIfcSpatialStructureElement spatialStructureElement, IIfcSpatialStructureElement childElement)
    {
        switch (spatialStructureElement)
        {
            // For IFC4 the library's own AddToSpatialDecomposition does the linking.
            case IfcSpatialStructureElement ifc4SpatialStructureElement:
                ifc4SpatialStructureElement.AddToSpatialDecomposition(childElement as IfcSpatialStructureElement);
                break;

            case Xbim.Ifc2x3.ProductExtension.IfcSpatialStructureElement ifc2x3SpatialStructureElement:
                {
                    var childElementIfc2x3 = childElement as Xbim.Ifc2x3.ProductExtension.IfcSpatialStructureElement;

                    // The decomposing relations are copied to a list once, so Any and First below
                    // read the same snapshot.
                    var relation = ifc2x3SpatialStructureElement.IsDecomposedBy.ToList();
                    // With no aggregation yet, a new IfcRelAggregates is created in the parent's
                    // own model, reached through IPersistEntity.Model, with the parent as relating
                    // object.
                    if (!relation.Any())
                    {
                        var relAggregates = ((IPersistEntity)spatialStructureElement)
                            .Model.Instances.New<Xbim.Ifc2x3.Kernel.IfcRelAggregates>();
                        relAggregates.RelatingObject = ifc2x3SpatialStructureElement;
                        relAggregates.RelatedObjects.Add(childElementIfc2x3);
                    }
                    else
                    {
                        // When several aggregations exist, only the first one receives the child.
                        relation.First().RelatedObjects.Add(childElementIfc2x3);
                    }

                    break;
                }
            default:
                // Any other implementation, including a null parent, ends here.
                throw new Exception("Invalid IIfcSpatialStructureElement format");
        }
    }
}
