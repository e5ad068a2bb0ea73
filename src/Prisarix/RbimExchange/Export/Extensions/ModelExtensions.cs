/*
 * Converts an export Model into the serializer's SerializableModel in one pass: first every
 * graphic with its triangles, then each level with its graphic and spatial elements, and finally
 * the materials. Levels and elements keep the order of their source lists. One cancellation token
 * is checked before each graphic, each level and each element, and any cancellation makes the
 * whole call return null rather than a partial model. The progress bar moves only while elements
 * are converted, once per element.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Prisarix.Geometry.Objects;
using Prisarix.RbimExchange.Export.Data;
using Prisarix.RbimExchange.Import.ProgressWindow;
using Prisarix.RbimSerializer.Serializable;

namespace Prisarix.RbimExchange.Export.Extensions
{
    public static class ModelExtensions
    {
        public static SerializableModel ToSerializableModel(this Model model, IProgressBar viewModel, CancellationToken token)
        {
            var building = model.Building;
            var levels = new List<SerializableLevel>();
            var graphics = new List<SerializableGraphic>();

            // Serialized graphics follow the order in which the dictionary yields its entries, and
            // each keeps its key as its id.
            foreach (var graphicsPair in model.Graphics)
            {
                if (token.IsCancellationRequested)
                {
                    return null;
                }

                var meshTriangles = new List<SerializableMeshTriangle>();
                var triangles = graphicsPair.Value.MeshTriangles;
                foreach (var triangle in triangles)
                {
                    // Vertices keep their order within the triangle, and triangles keep the order
                    // of the Graphic's list.
                    var vertices = triangle.Vertices.Select(v => v.ToPoint()).ToList();
                    meshTriangles.Add(new SerializableMeshTriangle(vertices));
                }

                var serializableGraphic = new SerializableGraphic(graphicsPair.Key, meshTriangles)
                { MaterialId = graphicsPair.Value.MaterialId };
                graphics.Add(serializableGraphic);
            }

            foreach (var level in building.Levels)
            {
                if (token.IsCancellationRequested)
                {
                    return null;
                }

                // The helpers return a partial list on cancel instead of null; the check right
                // after them then turns the whole result into null.
                var serializableGraphicElements = GetSerializableGraphicElements(level, viewModel, token);
                var serializableSpatialElements = GetSerializableSpatialElements(level, viewModel, token);
                if (token.IsCancellationRequested)
                {
                    return null;
                }

                // The level's id, name and elevation are copied; the level id is not repeated on
                // its elements.
                levels.Add(new SerializableLevel(level.Id, level.Name, serializableGraphicElements, serializableSpatialElements, level.Elevation));
            }

            // Materials are mapped in list order, with their R, G, B and A values passed into
            // SerializableColorData unchanged.
            return new SerializableModel(new SerializableBuilding(building.Number, building.Name, levels), graphics)
            {
                Materials = model.Materials.Select(m => new SerializableMaterial(m.MaterialId,
                        new SerializableColorData(m.R, m.G, m.B, m.A))).ToList()
            };
        }

        private static List<SerializableGraphicElement> GetSerializableGraphicElements(Level level, IProgressBar viewModel, CancellationToken token)
        {
            var serializableGraphicElements = new List<SerializableGraphicElement>();

            foreach (var graphicElement in level.GraphicElements)
            {
                if (token.IsCancellationRequested)
                {
                    return serializableGraphicElements;
                }

                // Incremented before the element is converted, so an exception during conversion
                // still leaves the bar advanced.
                viewModel.Value++;

                // RotationData is read without a null check, so each element must carry one. Its
                // three bases go over unchanged, and GraphicIds is copied into a new list.
                var serializableGraphicElement = new SerializableGraphicElement(graphicElement.Id, graphicElement.Type,
                    new SerializableRotationData(graphicElement.RotationData.BasisX, graphicElement.RotationData.BasisY, graphicElement.RotationData.BasisZ), graphicElement.InstallationPoint)
                { GraphicIds = graphicElement.GraphicIds.ToList() };
                serializableGraphicElements.Add(serializableGraphicElement);
            }

            return serializableGraphicElements;
        }

        private static List<SerializableSpatialElement> GetSerializableSpatialElements(Level level, IProgressBar viewModel, CancellationToken token)
        {
            var serializableSpatialElements = new List<SerializableSpatialElement>();

            foreach (var spatialElement in level.SpatialElements)
            {
                if (token.IsCancellationRequested)
                {
                    return serializableSpatialElements;
                }

                viewModel.Value++;
                // Contour is handed over as the same list instance, not a copy. LevelId is not
                // passed, because the element is nested in its level.
                serializableSpatialElements.Add(new SerializableSpatialElement(spatialElement.Id, spatialElement.Number, spatialElement.Name, spatialElement.Contour, spatialElement.HeightInMm));
            }

            return serializableSpatialElements;
        }
    }
}
