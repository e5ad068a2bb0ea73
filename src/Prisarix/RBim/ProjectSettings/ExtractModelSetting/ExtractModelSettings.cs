/*
 * Describes what model extraction takes from a Revit document: a fixed set of built-in category
 * ids to extract, a separate set of categories whose family instances are excluded, and the
 * spatial element kinds to include, exposed as display strings. Both category lists are read from
 * the passed document's application on each call, so each call builds a new list and nothing is
 * cached between documents. The spatial kinds are fixed at construction and mapped through
 * SpatialElementTypeUtils.GetString only when asked for.
 */
using Prisarix.RBim.ProjectSettings.ExtractModelSetting.Interfaces;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Prisarix.RBim.RPlatform.General;
using System.Collections.Generic;
using System.Linq;

namespace Prisarix.RBim.ProjectSettings.ExtractModelSetting
{
    public sealed class ExtractModelSettings : IExtractModelSettings
    {
        /// <summary>
        /// The constructor stores the caller's list reference as given, so later
        /// GetSpatialElementTypes calls read that same list.
        /// </summary>
        private readonly IReadOnlyList<SpatialElementType> _spatialElementTypes;
        /// <summary>
        /// The constructor does not set this, so it starts at Room, the enum's zero value, until
        /// assigned.
        /// </summary>
        public SpatialElementType SpatialElementType { get; set; }
        public bool IncludeGraphicElements { get; set; }

        public ExtractModelSettings(IReadOnlyList<SpatialElementType> spatialElementTypes, bool includeGraphicElements)
        {
            IncludeGraphicElements = includeGraphicElements;
            _spatialElementTypes = spatialElementTypes;
        }

        /// <summary>
        /// Maps each stored kind to its resource string in order. With the Room, Space list from
        /// ProjectSettings this yields two strings. Any value outside the enum makes GetString
        /// throw ArgumentOutOfRangeException.
        /// </summary>
        public IReadOnlyCollection<string> GetSpatialElementTypes()
        {
            return _spatialElementTypes.Select(e => SpatialElementTypeUtils.GetString(e)).ToList();
        }

        public IReadOnlyList<RevitElementId> GetCategories(IRevitDocument document)
        {
            Guard.ThrowIf.Argument.IsNull(document, nameof(document));

            // Twenty-nine ids in this order, covering ducts, pipes, cable trays, conduit, shell
            // elements, stairs, structure, curtain systems, topography and security devices.
            return new List<RevitElementId>
            {
                document.Application.BuiltInCategories.DuctCurves,
                document.Application.BuiltInCategories.DuctInsulations,
                document.Application.BuiltInCategories.DuctLining,
                document.Application.BuiltInCategories.FlexDuctCurves,
                document.Application.BuiltInCategories.PipeCurves,
                document.Application.BuiltInCategories.PipeInsulations,
                document.Application.BuiltInCategories.FlexPipeCurves,
                document.Application.BuiltInCategories.CableTray,
                document.Application.BuiltInCategories.Conduit,
                document.Application.BuiltInCategories.Walls,
                document.Application.BuiltInCategories.Cornices,
                document.Application.BuiltInCategories.Floors,
                document.Application.BuiltInCategories.Roofs,
                document.Application.BuiltInCategories.RoofSoffit,
                document.Application.BuiltInCategories.Fascia,
                document.Application.BuiltInCategories.Gutter,
                document.Application.BuiltInCategories.Ceilings,
                document.Application.BuiltInCategories.SlabEdge,
                document.Application.BuiltInCategories.Ramps,
                document.Application.BuiltInCategories.Stairs,
                document.Application.BuiltInCategories.StairsRailing,
                document.Application.BuiltInCategories.StructuralFraming,
                document.Application.BuiltInCategories.StructuralFoundation,
                document.Application.BuiltInCategories.CurtaSystem,
                document.Application.BuiltInCategories.CurtainSystems,
                document.Application.BuiltInCategories.CurtainWallPanels,
                document.Application.BuiltInCategories.CurtainWallMullions,
                document.Application.BuiltInCategories.Topography,
                document.Application.BuiltInCategories.SecurityDevices,
            };
        }

        public IReadOnlyList<RevitElementId> GetExcludingFamilyInstanceCategories(IRevitDocument document)
        {
            Guard.ThrowIf.Argument.IsNull(document, nameof(document));

            // The list holds Mass alone, and a new one-element list is built on each call.
            return new List<RevitElementId>
            {
                document.Application.BuiltInCategories.Mass,
            };
        }
    }
}
