/*
 * Runs Revit boolean operations on solids wrapped by this layer and returns new wrapped solids.
 * Every operation unwraps the Revit solids, calls BooleanOperationsUtils and wraps the result. The
 * collection Union builds on the pairwise Union and keeps solids apart when merging them throws.
 */
using System;
using System.Collections.Generic;
using Prisarix.Extensions;
using Prisarix.RBim.RPlatform.Geometry;
using RBooleanOperationsType = Autodesk.Revit.DB.BooleanOperationsType;
using RBooleanOperationsUtils = Autodesk.Revit.DB.BooleanOperationsUtils;

namespace Prisarix.RPlatform.Realization.Geometry
{
    internal sealed class BooleanOperations : IBooleanOperations
    {
        /// <summary>
        /// First subtracts second from first and then unions the rest with second, so the operation
        /// that actually joins the two solids sees no overlap between them.
        /// </summary>
        public ISolid Union(ISolid first, ISolid second)
        {
            var difference = Operation(first, second, RBooleanOperationsType.Difference);
            return Operation(difference, second, RBooleanOperationsType.Union);
        }

        /// <summary>
        /// Each new solid is merged into the running results one by one. A result solid whose union
        /// throws stays separate, and the merged accumulator is added last. For example, A, B, C
        /// where C cannot join: [A], then [AB], then [AB, C]. An empty input gives an empty list.
        /// </summary>
        public IEnumerable<ISolid> Union(IReadOnlyCollection<ISolid> solids)
        {
            var result = new List<ISolid>();
            foreach (var solid in solids)
            {
                if (result.IsEmpty())
                {
                    result.Add(solid);
                }
                else
                {
                    var failure = new List<ISolid>();
                    var accumulator = solid;
                    foreach (var current in result)
                    {
                        try
                        {
                            accumulator = Union(current, accumulator);
                        }
                        catch (Exception)
                        {
                            failure.Add(current);
                        }
                    }
                    failure.Add(accumulator);
                    result = failure;
                }
            }
            return result;
        }

        public ISolid Intersect(ISolid first, ISolid second)
        {
            return Operation(first, second, RBooleanOperationsType.Intersect);
        }

        public ISolid Difference(ISolid first, ISolid second)
        {
            return Operation(first, second, RBooleanOperationsType.Difference);
        }

        /// <summary>
        /// Both arguments must be this layer's Solid type, or the casts throw.
        /// </summary>
        private ISolid Operation(ISolid first, ISolid second, RBooleanOperationsType operationType)
        {
            Guard.ThrowIf.Argument.IsNull(first, nameof(first));
            Guard.ThrowIf.Argument.IsNull(second, nameof(second));
            var result = RBooleanOperationsUtils.ExecuteBooleanOperation(((Solid) first).RevitSolid, ((Solid) second).RevitSolid, operationType);
            return new Solid(result);
        }

        /// <summary>
        /// Keeps the part of the solid on the side the plane's normal points to.
        /// </summary>
        public ISolid CutWithHalfSpace(ISolid solid, IPlane plane)
        {
            Guard.ThrowIf.Argument.IsNull(solid, nameof(solid));
            Guard.ThrowIf.Argument.IsNull(plane, nameof(plane));
            var result = RBooleanOperationsUtils.CutWithHalfSpace(((Solid) solid).RevitSolid, ((Plane) plane).RevitPlane);
            return new Solid(result);
        }
    }
}
