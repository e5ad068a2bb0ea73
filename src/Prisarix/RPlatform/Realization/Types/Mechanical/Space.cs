/*
 * Wraps a Revit mechanical space and exposes its lighting workplane, its reflectance values, its
 * geometry cut at a given height, and the family instances placed in it. GetVertices, GetArea and
 * GetFaceOnLevel all go through CutByPlaneAndGetTopFaces. That method cuts the space solid at the
 * requested height and keeps only the upward-facing planar faces. The two GetFamilyInstances
 * overloads query the document and keep instances whose Space equals this wrapper. SpaceFactory
 * checks the element type before the constructor casts it.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Mechanical;
using Prisarix.Extensions;
using Prisarix.Geometry;
using Prisarix.Geometry.Objects;
using Prisarix.RBim.RPlatform.Geometry;
using Prisarix.RBim.RPlatform.General;
using Prisarix.RBim.RPlatform.Types.Mechanical;
using Prisarix.RPlatform.Realization.Extensions;
using Prisarix.RPlatform.Realization.General;
using Prisarix.RPlatform.Realization.Geometry;
using Prisarix.ValueObjects.Common;
using Guard;

using System.Collections.Generic;
using System.Linq;

using RevitSpace = Autodesk.Revit.DB.Mechanical.Space;
using PlanarFace = Autodesk.Revit.DB.PlanarFace;
using SpatialElement = Prisarix.RPlatform.Realization.Types.Common.SpatialElement;

namespace Prisarix.RPlatform.Realization.Types.Mechanical
{
    /// <summary>
    ///     Предоставляет реализацию пространства.
    /// </summary>
    internal sealed class Space : SpatialElement, ISpace
    {
        /// <summary>
        /// Every member reads the element through this typed reference, so no member casts the
        /// element again after construction.
        /// </summary>
        public RevitSpace RevitSpace { get; }

        /// <summary>
        ///     Создаёт экземпляр класса <see cref="Space" />.
        /// </summary>
        /// <param name="element"> Элемент помещения. </param>
        public Space(Element element) : base(element)
        {
            ThrowIf.Argument.IsNull(element, nameof(element));

            // The cast throws when the element is not a Revit space, so callers should create
            // instances through SpaceFactory, whose IsSuitable tests for this type.
            RevitSpace = (RevitSpace) element;
        }

        /// <summary>
        /// Revit stores the height in feet. The getter wraps it as a Distance, and the setter
        /// converts the value back to feet and writes it through the built-in workplane parameter.
        /// </summary>
        public Distance LightingCalculationWorkingPlane
        {
            get => Distance.FromFt(RevitSpace.LightingCalculationWorkplane);
            set
            {
                RevitSpace.get_Parameter(BuiltInParameter.ROOM_LIGHTING_CALC_WORKPLANE)
                    .Set(value.GetValueInFt().Value);
            }
        }

        /// <summary>
        ///     Получает границы помещения <paramref name="level"/>.
        /// </summary>
        /// <param name="application">
        ///     Объект приложения .
        /// </param>
        /// <param name="level">
        ///     Отметка уровня.
        /// </param>
        /// <returns>
        ///     Контур границ помещения.
        /// </returns>
        public IEnumerable<Position3D> GetVertices(IRevitApplication application, Distance level)
        {
            ThrowIf.Argument.IsNull(application, nameof(application));
            ThrowIf.Argument.IsNull(level, nameof(level));

            // Points from every edge loop of every top face go into one flat list, with no marker
            // between loops or faces.
            var result = new List<Position3D>();
            foreach (var topFace in CutByPlaneAndGetTopFaces(((RevitApplication) application).Application, level))
            {
                foreach (EdgeArray faceEdgeArray in topFace.EdgeLoops)
                {
                    result.AddRange(faceEdgeArray.Cast<Edge>().SelectMany(edge =>
                    {
                        // Following the face keeps each curve oriented along its loop, so each
                        // edge's start point continues from the previous edge's end.
                        var curve = edge.AsCurveFollowingFace(topFace);
                        var points = new List<Position3D>
                        {
                            curve.GetEndPoint(0).ToPosition3D()
                        };

                        // A straight edge adds only its start point, because its end point is the
                        // next edge's start.
                        if (curve is Autodesk.Revit.DB.Line)
                            return points;

                        var start = curve.GetEndParameter(0);
                        var end = curve.GetEndParameter(1);
                        // A non-linear curve is sampled in 100 equal parameter steps. For example,
                        // parameters 0 to 2 give a step of 0.02, adding points at 0.02, 0.04 and
                        // so on up to the end.
                        var step = (end - start) / 100;

                        while (start < end)
                        {
                            start += step;
                            points.Add(curve.Evaluate(start, false).ToPosition3D());
                        }

                        return points.RemoveRedundant();
                    }));
                }
            }

            return result;
        }

        /// <summary>
        ///     Получает площадь помещения <paramref name="level"/>.
        /// </summary>
        /// <param name="application">
        ///     Объект приложения .
        /// </param>
        /// <param name="level">Отметка уровня.</param>
        /// <returns>
        ///     Площадь помещения.
        /// </returns>
        public Square GetArea(IRevitApplication application, Distance level)
        {
            ThrowIf.Argument.IsNull(application, nameof(application));
            ThrowIf.Argument.IsNull(level, nameof(level));

            var topFaces = CutByPlaneAndGetTopFaces(((RevitApplication) application).Application, level);
            // The top-face areas are in square feet. When there is no solid or no top face, the
            // sum is 0 and the area is zero.
            return Square.FromFt2(topFaces.Sum(f => f.Area));
        }

        private IEnumerable<PlanarFace> CutByPlaneAndGetTopFaces(Autodesk.Revit.ApplicationServices.Application application, Distance cuttingHeight)
        {
            var topFaces = new List<PlanarFace>();
            var geometryOptions = application.Create.NewGeometryOptions();
            // Only the first geometry object is considered. If it is not a Solid, the cast yields
            // null and the method returns an empty list.
            var solid = RevitSpace.get_Geometry(geometryOptions).Select(geometryObject => geometryObject as Autodesk.Revit.DB.Solid).FirstOrDefault();
            if (solid != null)
            {
                var ceilingHeight = cuttingHeight.GetValueInFt().Value;
                // The plane is horizontal at the cutting height, so the 1.0 x and y of its origin
                // have no effect. Its downward normal decides which side of the cut is kept.
                var halfSpacePlane = PlaneFactory.CreateByNormalAndOrigin(new XYZ(.0, .0, -1.0), new XYZ(1.0, 1.0, ceilingHeight));
                solid = BooleanOperationsUtils.CutWithHalfSpace(solid, halfSpacePlane);
                foreach (var face in solid.Faces.OfType<PlanarFace>())
                {
                    // Only faces whose normal Z is within 0.00001 of 1 are kept, that is,
                    // horizontal faces facing up. Sloped, vertical and downward faces are dropped.
                    if(face.FaceNormal.Z.EqualsWithEpsilon(1, 0.00001))
                        topFaces.Add(face);
                }
            }

            return topFaces;
        }
        
        public IPlanarFace GetFaceOnLevel(Distance level, IRevitApplication application)
        {
            ThrowIf.Argument.IsNull(level, nameof(level));
            ThrowIf.Argument.IsNull(application, nameof(application));

            // Only the first top face is wrapped and the rest are ignored. The method returns null
            // when the cut leaves no top face. The parameter order here is level first, unlike
            // GetVertices and GetArea.
            var topFace = CutByPlaneAndGetTopFaces(((RevitApplication) application).Application, level).FirstOrDefault();
            return topFace == null ? null : new Geometry.PlanarFace(topFace);
        }

        /// <summary>
        ///     Возвращает коэффициента отражения для стен.
        /// </summary>
        public double WallReflectionCoefficient => RevitSpace.WallReflectance;

        /// <summary>
        ///     Возвращает коэффициент отражения для потолка.
        /// </summary>
        public double CeilingReflectionCoefficient => RevitSpace.CeilingReflectance;

        /// <summary>
        ///     Возвращает коэффициент отражения для пола.
        /// </summary>
        public double FloorReflectionCoefficient => RevitSpace.FloorReflectance;

        /// <summary>
        ///     Возвращает неограниченную высоту пространства.
        /// </summary>
        public override Distance UnboundedHeight => Distance.FromFt(RevitSpace.UnboundedHeight);

        /// <summary>
        ///     Проверяет точку <paramref name="position"/> на расположение в пространстве.
        /// </summary>
        /// <param name="position">Точка.</param>
        /// <returns>Результат проверки.</returns>
        public bool IsPointInside(Position3D position)
        {            
            // The position is converted to a Revit XYZ, and the containment test is left to Revit.
            return RevitSpace.IsPointInSpace(position.ToXyz());
        }

        /// <summary>
        ///     Возвращает экземпляры семейств из документа, относящиеся к категориям
        ///     <paramref name="categoryIds"/>, расположенные в пространстве.
        /// </summary>
        /// <param name="categoryIds">
        ///     Список типов категорий.
        /// </param>
        /// <returns>
        ///     Экземпляры семейств.
        /// </returns>
        public IEnumerable<IRevitFamilyInstance> GetFamilyInstances(IReadOnlyCollection<RevitElementId> categoryIds)
        {
            // A null or empty category list throws here, before any document query runs.
            ThrowIf.Argument.IsNullOrEmpty(categoryIds, nameof(categoryIds));

            var familyInstances = new List<IRevitFamilyInstance>();           
            // The document is queried once per category id. A repeated id in the input repeats the
            // matching instances in the result.
            foreach (var instances in categoryIds.Select(id => Document.Filter.FamilyInstances(id)))
            {
                familyInstances.AddRange(instances.Where(instance => Equals(instance.Space)));
            }

            return familyInstances;
        }

        /// <summary>
        ///     Возвращает экземпляры из документа, относящиеся к типу
        ///     <paramref name="symbol"/>, расположенные в пространстве.
        /// </summary>
        /// <param name="symbol">
        ///     Тип семейства.
        /// </param>
        /// <returns>
        ///     Экземпляры семейств.
        /// </returns>
        public IEnumerable<IRevitFamilyInstance> GetFamilyInstances(IRevitFamilySymbol symbol)
        {
            ThrowIf.Argument.IsNull(symbol, nameof(symbol));
            
            var familyInstances = new List<IRevitFamilyInstance>();           
            var instances = Document.Filter.FamilyInstances(symbol);
            // An instance is kept when its Space equals this wrapper, so instances outside any
            // space are left out.
            familyInstances.AddRange(instances.Where(instance => Equals(instance.Space)));
            return familyInstances;
        }
    }
}
