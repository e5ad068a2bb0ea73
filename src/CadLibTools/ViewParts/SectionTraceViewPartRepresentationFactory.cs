/*
 * Builds the 3D view of a section trace by sweeping a cross-section profile along a polyline path.
 * Generate takes the path from a connector's own points, shifted so the first lies at the origin,
 * or else from points saved in the view part. It then asks SectionItemProfileGenerator for a
 * profile and extrudes it segment by segment into one composite view object. Finally it rotates
 * that object by the view part's three angles and adds it to the database. A path with fewer than
 * two points, or a missing profile, yields an empty collection and adds nothing.
 */
using Prisarix.Acad;
using Prisarix.Acad.BuildingModel;
using Prisarix.Graphic.EntityGraphics;
using Prisarix.Utils.Geometry;
using Prisarix.Utils.Point3d;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace CadLibTools.ViewParts
{
    internal sealed class SectionTraceViewPartRepresentationFactory : BaseViewPartRepresentationFactory<SectionTraceViewPart>
    {
        private readonly SectionItemProfileGenerator _profileGenerator;
        public SectionTraceViewPartRepresentationFactory()
        {
            _profileGenerator = new SectionItemProfileGenerator();
        }

        /// <summary>
        /// A view part counts as cached once it carries saved path points.
        /// </summary>
        protected override bool HasCache(SectionTraceViewPart viewPart)
        {
            return viewPart.CurvePoints.Any();
        }

        //Метод для генерации графического представления для модели выполнения участка
        public override ReadOnlyCollection<ICwCadLibView> Generate(
            IBuildingModelObject modelObject,
            IViewPart viewPart,
            ICwCadLibObject cadLibObject,
            ICwCadLibDatabase database,
            EntityColor color)
        {
            // The cast throws if a different view part type is passed.
            var vp = (SectionTraceViewPart)viewPart;

            IReadOnlyList<Point3d> curve;
            if (modelObject is ConnectorModel connectorModel)
                curve = GetConnectorPoints(connectorModel, vp);
            else
                curve = GetSectionCurvePoints(vp);
            
            if (curve.Count < 2 ) 
                return new List<ICwCadLibView>().AsReadOnly(); //Если не задана программная линия и линия модели, прерываем отрисовку

            var profile = _profileGenerator.GenerateProfile(vp.SectionItem, vp.AlphaRot);

            if (profile == null)
                return new List<ICwCadLibView>().AsReadOnly(); //Если не смогли получить профиль из заданной модели, прерываем отрисовку

            ICwCadLibView extrusion = ExtrudeProfile(curve, profile, database, color);


            // Identity axes are multiplied by the rotation from AlphaRot, BetaRot and GammaRot.
            // The resulting X, Y and Z axes are passed to transformBy with the origin, which for
            // connector paths is the path's first point. AlphaRot also feeds the profile generator
            // above.
            Matrix3D matrix = new Matrix3D(Point3d.AxeX, Point3d.AxeY, Point3d.AxeZ);
            matrix *= Matrix3DFactory.CreateRotationMatrix(vp.AlphaRot, vp.BetaRot, vp.GammaRot);

            extrusion.transformBy(new Point3d(0, 0, 0), matrix.X, matrix.Y, matrix.Z);

            database.AddViewObject(extrusion);
            return new List<ICwCadLibView> { extrusion }.AsReadOnly();
        }

        //Получаем линию прокладки для модели коннектора из текущего вида
        private IReadOnlyList<Point3d> GetConnectorPoints(ConnectorModel connectorModel, SectionTraceViewPart sectionViewPart)
        {
            // Connector points become relative to the first one; for example, (5,0,0) and (5,3,0)
            // become (0,0,0) and (0,3,0).
            var connectorPoints = connectorModel.Points.AsReadOnly();
            if (connectorPoints.Any())
                return connectorPoints.Select(p => p - connectorPoints.First()).ToList().AsReadOnly();
            
            // Saved points are returned as stored, without the shift. If both lists are empty, the
            // empty connector list is returned and Generate draws nothing.
            if (sectionViewPart.CurvePoints.Any())  //Проверяем есть ли сохраненная линия прокладки
                connectorPoints = sectionViewPart.CurvePoints.AsReadOnly();
            
            return connectorPoints;
        }
        private IReadOnlyList<Point3d> GetSectionCurvePoints(SectionTraceViewPart sectionViewPart)
        {
            return sectionViewPart.CurvePoints.AsReadOnly();
        }

        private ICwCadLibView ExtrudeProfile(IReadOnlyList<Point3d> vertices, ProfileInfo profile, ICwCadLibDatabase database, EntityColor color)
        {
            var extrusion = database.CreateViewObject();
            // With dynamic, each call picks the ExtrudeSegmentByProfile overload from the
            // profile's runtime type, circle or polyline. A profile of any other type has no
            // matching overload and the call throws.
            dynamic dynProfile = profile;
            // Segment i runs from vertex i-1 to vertex i, so n vertices give n-1 segments; null
            // results are skipped.
            for (int i = 1; i < vertices.Count; i++)
            {
                dynamic segmentView = ExtrudeSegmentByProfile(dynProfile, vertices[i - 1], vertices[i], database, color);
                if (segmentView != null)
                    extrusion.addCadLibView(segmentView, color);
            }
            return extrusion;
        }

        private ICwCadLibView ExtrudeSegmentByProfile(CircleProfileInfo profile, Point3d sPoint, Point3d ePoint, ICwCadLibDatabase database, EntityColor color)
        {
            // Coincident points would give a zero-length extrusion, so the segment is dropped.
            if (sPoint == ePoint)
                return null;

            ICwCadLibView view = database.CreateViewObject();
            view.addCircleProfile(profile.Center, profile.Radius, sPoint, ePoint, color);
            return view;
        }
        private ICwCadLibView ExtrudeSegmentByProfile(PolylineProfileInfo profile, Point3d sPoint, Point3d ePoint, ICwCadLibDatabase database, EntityColor color)
        {
            if (sPoint == ePoint)
                return null;

            ICwCadLibView view = database.CreateViewObject();
            view.addPolylineProfile(profile.ProfilePoints.ToArray(), sPoint, ePoint, color);
            return view;
        }
    }
}
