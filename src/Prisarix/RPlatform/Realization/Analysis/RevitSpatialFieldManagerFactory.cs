/*
 * Hands out spatial field managers for views as a process-wide singleton. It reuses the view's
 * Revit manager if one exists, or creates one otherwise. Each Revit manager's element id is mapped
 * to one SpatialFieldPrimitiveManager, so every wrapper made for the same Revit manager shares the
 * same primitive bookkeeping.
 */
using System.Collections.Generic;
using Prisarix.RBim.RPlatform.Analysis;
using Prisarix.RBim.RPlatform.General;
using Prisarix.RPlatform.Realization.General;
using RElementId = Autodesk.Revit.DB.ElementId;

// ReSharper disable CheckNamespace
namespace Prisarix.RPlatform.Realization.Analysis
{
    public sealed class RevitSpatialFieldManagerFactory : ISpatialFieldManagerFactory
    {
        /// <summary>
        /// The dictionary lives in this single instance, so the id-to-primitive-manager map lasts
        /// for the whole process.
        /// </summary>
        public static RevitSpatialFieldManagerFactory Instance { get; } = new RevitSpatialFieldManagerFactory();

        /// <summary>
        /// Keyed by the Revit manager's element id; its entries are never removed except when a new
        /// manager gets an id already in the map.
        /// </summary>
        private readonly Dictionary<RElementId, SpatialFieldPrimitiveManager> _primitiveManagers;

        private RevitSpatialFieldManagerFactory()
        {
            _primitiveManagers = new Dictionary<RElementId, SpatialFieldPrimitiveManager>();
        }


        public ISpatialFieldManager GetOrCreateSpatialFieldManager(IRevitView revitView, int numberOfMeasurements)
        {
            Guard.ThrowIf.Argument.IsNull(revitView, nameof(revitView));
            // Revit allows at most one spatial field manager per view, so an existing one is
            // looked up first, and numberOfMeasurements is ignored on this path.
            var revitManager = Autodesk.Revit.DB.Analysis.SpatialFieldManager.GetSpatialFieldManager(((RevitView)revitView).View);
            if (revitManager != null)
            {
                // A manager made elsewhere has no entry yet, so one is registered for it here.
                if (!_primitiveManagers.TryGetValue(revitManager.Id, out var existing))
                {
                    existing = new SpatialFieldPrimitiveManager();
                    _primitiveManagers.Add(revitManager.Id, existing);
                }
                return new RevitSpatialFieldManager(revitManager, existing);
            }
            var created = Autodesk.Revit.DB.Analysis.SpatialFieldManager.CreateSpatialFieldManager(((RevitView)revitView).View, numberOfMeasurements);
            var primitiveManager = new SpatialFieldPrimitiveManager();
            // A freshly created manager gets a fresh primitive manager, and any old entry left
            // under the same id is replaced rather than reused.
            if (_primitiveManagers.ContainsKey(created.Id))
            {
                _primitiveManagers.Remove(created.Id);
            }
            _primitiveManagers.Add(created.Id, primitiveManager);
            return new RevitSpatialFieldManager(created, primitiveManager);
        }
    }
}
