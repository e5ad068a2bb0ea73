/*
 * Reads a Revit document into an export Model. It sorts the document's levels by elevation, builds
 * export levels and spatial elements through factories, and, if the settings ask for it, gathers
 * graphic elements with their graphics and materials, feeding everything to a new builder. Because
 * each GetModel call creates its own builder, calls share no collected state. Cancellation is
 * checked between stages, and a cancelled run returns null instead of a partial model.
 * flushMessageQueue is passed to every factory call.
 */
using JetBrains.Annotations;
using Prisarix.Extensions;
using Prisarix.RbimExchange.Export.Data;
using Prisarix.RbimExchange.Export.Factories.Interfaces;
using Prisarix.RbimExchange.Export.Services.Interfaces;
using Prisarix.RBim.ProjectSettings.ExtractModelSetting;
using Prisarix.RBim.ProjectSettings.ExtractModelSetting.Interfaces;
using Prisarix.RBim.RPlatform.General;
using Prisarix.RBim.RPlatform.Types.Common;
using Prisarix.RBim.RPlatform.Types.Mechanical;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Level = Prisarix.RbimExchange.Export.Data.Level;

namespace Prisarix.RbimExchange.Export.Services
{
    public sealed class ModelProvider : IModelProvider
    {
        [NotNull] private readonly IModelBuilderFactory _modelBuilderFactory;
        [NotNull] private readonly ILevelFactory _levelFactory;
        [NotNull] private readonly ISpatialElementFactory _spatialElementFactory;
        [NotNull] private readonly IGraphicsInfoFactory _graphicsInfoFactory;

        public ModelProvider(
            [NotNull] IModelBuilderFactory modelBuilderFactory,
            [NotNull] ILevelFactory levelFactory,
            [NotNull] ISpatialElementFactory spatialElementFactory,
            [NotNull] IGraphicsInfoFactory graphicsInfoFactory)
        {
            Guard.ThrowIf.Argument.IsNull(modelBuilderFactory, "modelBuilderFactory");
            Guard.ThrowIf.Argument.IsNull(levelFactory, "levelFactory");
            Guard.ThrowIf.Argument.IsNull(spatialElementFactory, "spatialElementFactory");
            Guard.ThrowIf.Argument.IsNull(graphicsInfoFactory, "graphicsInfoFactory");


            _modelBuilderFactory = modelBuilderFactory;
            _levelFactory = levelFactory;
            _spatialElementFactory = spatialElementFactory;
            _graphicsInfoFactory = graphicsInfoFactory;
        }

        public Model GetModel(
            IRevitDocument document,
            IExtractModelSettings extractModelSettings,
            Action flushMessageQueue,
            CancellationToken token)
        {
            Guard.ThrowIf.Argument.IsNull(document, "document");
            Guard.ThrowIf.Argument.IsNull(extractModelSettings, "extractModelSettings");
            Guard.ThrowIf.Argument.IsNull(flushMessageQueue, "flushMessageQueue");

            IModelBuilder modelBuilder = _modelBuilderFactory.Create();

            // This ascending list is also passed as revitLevels to the graphic-element stage
            // below.
            var revitLevels = document.Filter.Levels().OrderBy(l => l.Elevation.GetValueInMm().Value).ToList();
            var levels = _levelFactory.Create(revitLevels, flushMessageQueue, token);
            if (token.IsCancellationRequested)
            {
                return null;
            }

            IReadOnlyList<SpatialElement> spatialElements = _spatialElementFactory
                .Create(GetSpatialElements(document, extractModelSettings.SpatialElementType), flushMessageQueue, token);
            if (token.IsCancellationRequested)
            {
                return null;
            }


            // Levels are added only after both factories have finished. An empty level collection
            // makes this Add throw.
            modelBuilder.Add(levels);
            modelBuilder.Add(spatialElements);

            if (extractModelSettings.IncludeGraphicElements)
            {
                ExtractGraphicElements(document, extractModelSettings, revitLevels, modelBuilder, flushMessageQueue, token);
            }

            // This check also covers cancellation during graphic extraction, which returns without
            // signalling it.
            return token.IsCancellationRequested ? null : modelBuilder.Build();
        }

        [NotNull]
        private IReadOnlyCollection<ISpatialElement> GetSpatialElements(IRevitDocument document, SpatialElementType spatialElementType)
        {
            switch (spatialElementType)
            {
                // Rooms and spaces are kept only if they have a level and at least one boundary
                // segment.
                case SpatialElementType.Room:
                    return document.Filter.Rooms()
                        .Where(r => r.RevitLevel != null && r.GetBoundarySegments().Any())
                        .ToList();

                case SpatialElementType.Space:
                    return document.Filter.Spaces()
                        .Where(s => s.RevitLevel != null && s.GetBoundarySegments().Any())
                        .ToList();
                default:
                    throw new ArgumentOutOfRangeException("spatialElementType", "Unknown spatial element type");
            }
        }

        private void ExtractGraphicElements(
            [NotNull] IRevitDocument document,
            [NotNull] IExtractModelSettings extractModelSettings,
            [NotNull] [ItemNotNull] IReadOnlyList<IRevitLevel> revitLevels,
            [NotNull] IModelBuilder modelBuilder,
            [NotNull] Action flushMessageQueue,
            CancellationToken token)
        {
            // The set merges both sources, so an element found by both queries is passed on once,
            // as judged by IRevitElement equality.
            var revitElements = new HashSet<IRevitElement>();

            IEnumerable<IRevitElement> graphicsElements = document.Filter.GetElements(extractModelSettings.GetCategories(document));
            if (token.IsCancellationRequested)
            {
                return;
            }

            // Despite the variable name, this keeps family instances whose category is not among
            // the excluding categories. Where is deferred, so this filter, including a
            // GetExcludingFamilyInstanceCategories call for each instance, runs during AddRange
            // below, after the next cancellation check.
            var notWantedFamilyInstance = document.Filter.FamilyInstances()
                .Where(i => extractModelSettings.GetExcludingFamilyInstanceCategories(document).All(categoryId =>
                {
                    return !Equals(categoryId, i.CategoryId);
                }));

            if (token.IsCancellationRequested)
            {
                return;
            }

            revitElements.AddRange(notWantedFamilyInstance);
            revitElements.AddRange(graphicsElements);



            // If no elements were collected or TryCreate fails, no graphic elements or graphics
            // are added, and an empty materials list is still passed to the builder, which accepts
            // it.
            var materialsIds = new List<int>();
            if (revitElements.Any() && _graphicsInfoFactory.TryCreate(revitElements, revitLevels, document, flushMessageQueue, token, out var graphicsInfo))
            {
                modelBuilder.Add(graphicsInfo.GraphicElements);
                modelBuilder.Add(graphicsInfo.Graphics);
                materialsIds.AddRange(graphicsInfo.Graphics.Values.Select(x => x.MaterialId));
            }

            // Several graphics can share a material; for example, material ids 5, 5, 9 yield two
            // entries, one for 5 and one for 9.
            materialsIds = materialsIds.Distinct().ToList();
            var materials = materialsIds.Select(x => ExtractMaterial(document, x)).ToList();

            modelBuilder.Add(materials);
        }

        private ElementMaterial ExtractMaterial(IRevitDocument document, int materialId)
        {
            var revitMaterial = document.GetMaterial(new RevitElementId(materialId));

            if (revitMaterial is null)
            {
                // An id the document cannot resolve still gets an entry, with equal colour
                // components of 127 and transparency 0.
                return new ElementMaterial(materialId, 127, 127, 127, 0);
            }

            return new ElementMaterial(materialId, revitMaterial.Color.Red, revitMaterial.Color.Green,
                revitMaterial.Color.Blue, revitMaterial.Transparency);
        }
    }
}
