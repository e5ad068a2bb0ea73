/*
 * Simplifies a graphic view one shell at a time with a single MeshDecimation built in the
 * constructor. Each shell's IMesh is converted into a Primitives.Mesh: duplicate faces are
 * removed, coordinates become Meter values and faces become triangle indices. That mesh is
 * decimated and converted back into an IMesh whose face list has a count prefix before each
 * triangle. The result becomes a new ShellEntity that keeps the original color.
 */
using VtkCLI.Decimation;
using Prisarix.Common.InternationalSystemOfUnits.Access;
using Prisarix.Common.ValueObjects.Common;
using Prisarix.Graphic.EntityGraphics;
using Prisarix.Graphic.Interfaces;
using Prisarix.Utils.Point3d;
using Primitives;
using System.Collections.Generic;
using System.Linq;
using Guard;

namespace Prisarix.Graphic.Simplifier
{
    /// <summary>
    /// Инструментарий упрощения графики
    /// </summary>
    [Utils.Component]
    public sealed class GraphicViewSimplifyTool : IGraphicViewSimplifyTool
    {
        private readonly MeshDecimation _simplifier;

        /// <summary>
        /// Создает экземпляр класса
        /// </summary>
        public GraphicViewSimplifyTool()
        {
            // This one decimator, with these settings, serves every shell and every Simplify call.
            _simplifier = new MeshDecimation(0.95,0.002, MeshDecimation.AreaErrorAccumulation.Max);
        }

        /// <inheritdoc />
        public IGraphicView Simplify(IGraphicView originalGraphicView)
        {
            // A null view throws before any shell is processed.
            ThrowIf.Argument.IsNull(originalGraphicView, nameof(originalGraphicView));

            return new GraphicView(originalGraphicView.Entities.Select(Simplify).ToList());// Обработка каждой оболочки
        }

        private IShellEntity Simplify(IShellEntity shellEntity)
        {
            var result = _simplifier.Decimate(ConvertMesh(shellEntity.Mesh)); // Получение результата упрощения
            // A null result or decimated mesh throws for the whole view rather than leaving out
            // one shell.
            ThrowIf.Variable.IsNull(result, nameof(result));
            ThrowIf.Variable.IsNull(result.DecimatedMesh, nameof(result.DecimatedMesh));

            return new ShellEntity(ConvertMesh(result.DecimatedMesh), shellEntity.Color); // Создание упрощенной оболочки
        }

        /// <summary>
        /// Конвертация мешей
        /// </summary>
        /// <param name="mesh">Исходный меш</param>
        /// <returns></returns>
        private IMesh ConvertMesh(Primitives.Mesh mesh)
        {
            // Конвертация позиций в значения в метрах
            var vertices = mesh.Vertices?.Select(ConvertPosition).ToList(); 
            var indices = mesh.Indices;
            ThrowIf.Variable.IsNull(vertices, nameof(vertices));
            ThrowIf.Variable.IsNull(indices, nameof(indices));
            // Each triangle takes four entries, so 6 indices need capacity 8.
            var count = indices.Count * 4 / 3;

            // Конвертация граней
            var faces = new List<int>(count);
            // Indices are read in groups of three, so their count must be a multiple of three.
            for (var i = 0; i < indices.Count; i+=3)
            {
                // Each face is stored as its vertex count followed by its indices, so
                // [0,1,2,2,1,3] becomes [3,0,1,2,3,2,1,3].
                faces.Add(3); // треугольники
                faces.Add(indices[i]);
                faces.Add(indices[i + 1]);
                faces.Add(indices[i + 2]);
            }

            return new EntityGraphics.Mesh(vertices, faces);
        }

        /// <summary>
        /// Конвертация мешей
        /// </summary>
        /// <param name="mesh">Упрощенный меш</param>
        /// <returns></returns>
        private Primitives.Mesh ConvertMesh(Prisarix.Graphic.EntityGraphics.IMesh mesh)
        {
            // Duplicate faces are removed before the faces are turned into indices, so the
            // decimator never sees them.
            var faces = DuplicatedFaceRemover.RemoveDuplicatedFaces(mesh.Faces); // Удаление дупликатов граней
            var vertices = mesh.Verticies.Select(ConvertVertex).ToList(); // Конвертация вертексов в позиции
            var indices = ShellEntityFacesToTriangulatedFaces.CreateIndices(faces); // Конвертация граней в индексы
            return new Primitives.Mesh(vertices, indices);
        }

        /// <summary>
        /// Raw coordinates are read as meters, and ConvertPosition below reads them back as meters,
        /// so a round trip keeps the numbers unchanged.
        /// </summary>
        private Position3D ConvertVertex(Point3d vertex) => new(
            ValueObjectsAccess.Meter.FromMeter(vertex.X),
            ValueObjectsAccess.Meter.FromMeter(vertex.Y),
            ValueObjectsAccess.Meter.FromMeter(vertex.Z));

        private Point3d ConvertPosition(Position3D position) => new (
            ValueObjectsAccess.Meter.ValueInMeter(position.X),
            ValueObjectsAccess.Meter.ValueInMeter(position.Y),
            ValueObjectsAccess.Meter.ValueInMeter(position.Z));
    }
}
