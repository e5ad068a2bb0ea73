/*
 * Adapts a Revit SpatialFieldManager, which shows analysis results in a view, to the platform
 * interface. A caller registers a result schema with RegisterResult, adds primitives to get their
 * indices, and then fills each primitive with values for a result index. Values go in either on a
 * face, projected to UV, or at free XYZ points, split over several primitives. The
 * PrimitiveManager handed in by the factory is kept beside the Revit manager so that one
 * bookkeeping object follows one Revit manager.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Prisarix.RBim.RPlatform.Analysis;
using Prisarix.RBim.RPlatform.General;
using Prisarix.RBim.RPlatform.Geometry;
using Prisarix.RPlatform.Realization.Extensions;
using Prisarix.RPlatform.Realization.General;
using Prisarix.RPlatform.Realization.Geometry;
using RAnalysis = Autodesk.Revit.DB.Analysis;

// ReSharper disable CheckNamespace
namespace Prisarix.RPlatform.Realization.Analysis
{
    internal sealed class RevitSpatialFieldManager : RevitElement, ISpatialFieldManager
    {
        /// <summary>
        /// Kept as its own reference even though the base class also wraps it, so calls reach the
        /// analysis API without casting.
        /// </summary>
        private RAnalysis.SpatialFieldManager RevitManager { get; }

        public RevitSpatialFieldManager(RAnalysis.SpatialFieldManager revitManager, SpatialFieldPrimitiveManager primitiveManager) : base(revitManager)
        {
            Guard.ThrowIf.Argument.IsNull(revitManager, nameof(revitManager));
            Guard.ThrowIf.Argument.IsNull(primitiveManager, nameof(primitiveManager));
            RevitManager = revitManager;
            PrimitiveManager = primitiveManager;
        }

        public ISpatialFieldPrimitiveManager PrimitiveManager { get; }

        /// <summary>
        /// Returns the Revit index of a new primitive that has no geometry; it can only take XYZ
        /// point data, which UpdateSpatialFieldPrimitivePoints relies on when it adds more
        /// primitives.
        /// </summary>
        public int AddSpatialFieldPrimitive() => RevitManager.AddSpatialFieldPrimitive();

        public int AddSpatialFieldPrimitive(IFace face)
        {
            Guard.ThrowIf.Argument.IsNull(face, nameof(face));
            // The face must be this layer's Face type, or the cast throws; the identity transform
            // keeps the face where it is in the model.
            return RevitManager.AddSpatialFieldPrimitive(((Face)face).RevitFace, Autodesk.Revit.DB.Transform.Identity);
        }

        public void RemoveSpatialFieldPrimitive(int primitiveIndex) => RevitManager.RemoveSpatialFieldPrimitive(primitiveIndex);
        
        /// <summary>
        /// Returns the index of the schema named name, registering one with a single unit at
        /// multiplier 1.0 only when the name is new, so repeated calls with one name give the same
        /// index.
        /// </summary>
        public int RegisterResult(string name, string description, string unitName)
        {
            Guard.ThrowIf.Argument.IsNullOrEmpty(name, nameof(name));
            Guard.ThrowIf.Argument.IsNull(description, nameof(description));
            Guard.ThrowIf.Argument.IsNullOrEmpty(unitName, nameof(unitName));
            // Passing -1 as the index to skip checks the name against every registered schema.
            if (RevitManager.IsResultSchemaNameUnique(name, -1))
            {
                var analysisResultSchema = new RAnalysis.AnalysisResultSchema(name, description);
                analysisResultSchema.SetUnits(new List<string>
                {
                    unitName
                }, new List<double>
                {
                    1.0
                });
                return RevitManager.RegisterResult(analysisResultSchema);
            }
            // A name that is not unique is already registered, so its index is found by matching
            // schema names.
            foreach (var registeredResult in RevitManager.GetRegisteredResults())
            {
                if (RevitManager.GetResultSchema(registeredResult).Name.Equals(name))
                {
                    return registeredResult;
                }
            }
            // Reached only if the name was reported as taken but no registered schema carries it.
            throw new ArgumentException();
        }

        public void UpdateSpatialFieldPrimitive(int primitiveIndex, List<ValuePoint> valuePoints, int resultIndex, IFace face)
        {
            Guard.ThrowIf.Argument.IsNull(valuePoints, nameof(valuePoints));
            var points = new List<Autodesk.Revit.DB.UV>();
            var values = new List<RAnalysis.ValueAtPoint>();
            foreach (var point in valuePoints)
            {
                // Points are projected onto the face to get UV coordinates; a point that does not
                // project is left out along with its value, so points and values stay the same
                // length.
                var result = ((Face)face).RevitFace.Project(point.Position.ToXyz());
                if (result != null)
                {
                    points.Add(result.UVPoint);
                    values.Add(new RAnalysis.ValueAtPoint(new List<double>
                    {
                        point.Value
                    }));
                }
            }
            var fieldValues = new RAnalysis.FieldValues(values.ToList());
            var fieldPoints = new RAnalysis.FieldDomainPointsByUV(points);
            RevitManager.UpdateSpatialFieldPrimitive(primitiveIndex, fieldPoints, fieldValues, resultIndex);
        }

        public void UpdateSpatialFieldPrimitivePoints(int primitiveIndex, List<ValuePoint> valuePoints, int resultIndex)
        {
            Guard.ThrowIf.Argument.IsNull(valuePoints, nameof(valuePoints));
            var points = new List<Autodesk.Revit.DB.XYZ>();
            var values = new List<RAnalysis.ValueAtPoint>();
            var index = primitiveIndex;
            // Every 1000 points are flushed into the current primitive, and a fresh primitive is
            // added for the rest. For example, 2500 points fill primitiveIndex with 1–1000, a new
            // primitive with 1001–2000, and the final call puts 2001–2500 into a third one.
            for (var i = 1; i <= valuePoints.Count; i++)
            {
                points.Add(valuePoints[i - 1].Position.ToXyz());
                values.Add(new RAnalysis.ValueAtPoint(new List<double>
                {
                    valuePoints[i - 1].Value
                }));
                // The one-based counter i makes the test hit after the 1000th, 2000th and later
                // points, while i - 1 indexes the list.
                if (i % 1000 == 0)
                {
                    RevitManager.UpdateSpatialFieldPrimitive(index, new RAnalysis.FieldDomainPointsByXYZ(points), new RAnalysis.FieldValues(values), resultIndex);
                    points.Clear();
                    values.Clear();
                    index = AddSpatialFieldPrimitive();
                }
            }
            var fieldValues = new RAnalysis.FieldValues(values);
            var fieldPoints = new RAnalysis.FieldDomainPointsByXYZ(points);
            // Sends whatever points remain after the last full batch.
            RevitManager.UpdateSpatialFieldPrimitive(index, fieldPoints, fieldValues, resultIndex);
        }
    }
}
