/*
 * Builds the 3D view parts that stand for a fixture and resolves the layer fixtures are drawn on.
 * The public Get3DViews overloads pick a diameter selector by TbFixtureType. The generic
 * Get3DViews turns that diameter and the pipe radius into a cylinder radius and length.
 * GetFixture3DViews then emits a body, a wider collar and a thin stem, plus two downward cylinders
 * for three-way fixtures, each rotated by the orientation through RotatePoint. Missing database
 * data or an unsupported type falls back to a single sphere. GetFixtureLayer looks the layer up in
 * settings and creates it on the given paper.
 */
using System;
using System.Collections.Generic;
using Prisarix.Acad;
using Prisarix.Data;
using Prisarix.Extensions;
using Prisarix.PipingDB.Valves;
using Prisarix.Utils;
using Prisarix.Utils.Point3d;
using Prisarix.WS.DbObjects;
using Prisarix.Settings;

namespace Prisarix.Piping.Common.Fixture
{
    /// <summary>
    /// Класс создающий <see cref="IViewPart"/> для арматуры
    /// </summary>
    /// <remarks>
    /// Для арматуры радиус цилиндра в <see cref="FixtureViewGenerator.RadiusCoef"/> раз больше половины максимального диаметра труб, подключенных к данной арматуре.
    /// </remarks>
    [Component]
    public sealed class FixtureViewGenerator : IFixtureViewGenerator
    {
        #region Public methods

        public FixtureViewGenerator(ISettingsService settingsService, IAcadLayerService acadLayerService)
        {
            Guard.ThrowIf.Argument.IsNull(acadLayerService, nameof(acadLayerService));
            Guard.ThrowIf.Argument.IsNull(settingsService, nameof(settingsService));
            _settingsService = settingsService;
            _acadLayerService = acadLayerService;
        }

        #endregion

        #region Public constants

        /// <summary>
        /// Половина максимального диаметра трубы, подключенной к арматуре помножается на данный коэффициент
        /// для получения радиуса цилиндра, отображающего Арматуру.
        /// </summary>
        public const double RadiusCoef = 1.1;
        /// <summary>
        /// Added after the scaling by RadiusCoef, so every computed radius ends up this much larger
        /// than the scaled value.
        /// </summary>
        private const double DefWallRadius = 3;
        #endregion

        public List<IViewPart> Get3DViews(TbFixtureType fixtureType, IDataObject fixtureDb, double pipeRadius, Point3d orientation, bool isRotateByUgo = true)
        {
            // A null data object gives the sphere; otherwise its Object is dispatched by type.
            if (fixtureDb != null)
            {
                return Get3DViews(fixtureType, fixtureDb.Object, pipeRadius, orientation, isRotateByUgo);
            }

            return GetDefault3DViews(pipeRadius);
        }

        public List<IViewPart> Get3DViews(TbFixtureType fixtureType, object fixtureDbObj, double pipeRadius, Point3d orientation, bool isRotateByUgo = true)
        {
            if(fixtureDbObj == null)
                return GetDefault3DViews(pipeRadius);
            switch (fixtureType)
            {
                case TbFixtureType.Bolt:
                case TbFixtureType.Valve:
                case TbFixtureType.Tap:
                case TbFixtureType.FireCock:
                case TbFixtureType.FireControllerFixture:
                    // The as-casts turn a mismatched object into null. The selectors then return
                    // 0, and the radius falls back to pipeRadius or DefaultRadius. None of these
                    // paths is three-way.
                    return Get3DViews<DbFixture>(fixtureDbObj as DbFixture, SelectDiameter, pipeRadius, orientation, false,
                        isRotateByUgo);
                case TbFixtureType.Muff:
                    return Get3DViews(fixtureDbObj as DbMuff, SelectMaxMuffDiameter, pipeRadius, orientation, false,
                        isRotateByUgo);
                case TbFixtureType.Gag:
                    return Get3DViews(fixtureDbObj as DbGag, SelectDiameter, pipeRadius, orientation, false,
                        isRotateByUgo);
                default:
                    return GetDefault3DViews(pipeRadius);
            }
        }

        public string GetFixtureLayerName(int paperId)
        {
            AcadSystemLayer fixtureLayer = GetFixtureLayer(paperId);
            if (fixtureLayer == null)
                return string.Empty;

            return fixtureLayer.LayerName;
        }

        public AcadSystemLayer GetFixtureLayer(int paperId)
        {
            // Null is returned both when settings have no "TbFixtures" layer and when creating it
            // on the paper fails. GetFixtureLayerName maps either case to an empty string.
            AcadSystemLayer fixtureLayer = _settingsService.LayerSettings.GetLayer("TbFixtures");
            if (fixtureLayer == null)
                return null;

            if(!_acadLayerService.CreateLayer(paperId, fixtureLayer))
                return null;
            return fixtureLayer;
        }

        private double SelectDiameter(DbFixture fixture)
        {
            return fixture?.Diameter ?? 0;
        }

        private double SelectDiameter(DbGag gag)
        {
            return gag?.Diameter ?? 0;
        }
        
        private static double SelectMaxMuffDiameter(DbMuff dbMuff)
        {
            if (dbMuff == null)
                return 0;
            // The larger of the two outer diameters sets the size; for example, 50 and 80 give 80.
            return Math.Max(dbMuff.DiameterOut1, dbMuff.DiameterOut2);
        }

        private void RotatePoint(ref Point3d pnt, Point3d rotation)
        {
            // A rotation with no Y component is handled as a turn about the Y axis. Any other
            // direction builds a frame: yDir is Z crossed with the normalized direction, and zDir
            // is the direction crossed with yDir.
            if (rotation.Y.EqualsWithEpsilon(0))
            {
                RotatePointAroundY(ref pnt, rotation);
                return;
            }

            Point3d normalRotation = rotation.Normalize();
            Point3d yDir = Point3d.AxeZ.CrossProduct(normalRotation);
            Point3d zDir = normalRotation.CrossProduct(yDir);
            // If either cross product has zero length, the frame falls back to the X, Y and Z
            // axes.
            if (yDir.IsZeroLength || zDir.IsZeroLength)
            {
                yDir = Point3d.AxeX;
                zDir = Point3d.AxeY;
                normalRotation = Point3d.AxeZ;
            }

            var matrix = new Matrix3d(Point3d.Zero, yDir, zDir, normalRotation);
            pnt *= matrix;
        }

        private void RotatePointAroundY(ref Point3d pnt, Point3d rotation)
        {
            Point3d xyRotation = new Point3d(rotation.X, 0, rotation.Z);
            if (xyRotation == Point3d.Zero)
                xyRotation = Point3d.AxeX;
            // The angle is measured from +X to the direction projected on the XZ plane, with
            // (0,-1,0) as the reference normal. A zero projection is replaced by +X itself.
            var angle = MathUtils.AngleBetweenVectors(xyRotation, Point3d.AxeX, new Point3d(0, -1, 0));
            Point3d rotatedPoint = pnt.RotateBy(angle, Point3d.AxeY);
            // Results are rounded to whole units. Math.Round rounds halves to even, so 2.5 becomes
            // 2.
            double x = Math.Round(rotatedPoint.X);
            double y = Math.Round(rotatedPoint.Y);
            double z = Math.Round(rotatedPoint.Z);
            pnt = new Point3d(x, y, z);
        }

        /// <summary>
        /// Получение сечения
        /// </summary>
        /// <param name="radius">Радиус</param>
        /// <param name="startPnt">Начальная точка</param>
        /// <param name="endPnt">Конечная точка</param>
        /// <param name="orientation">Ориентация</param>
        /// <param name="isRotateByUgo"> Признак того, что нужно нужно повернуть перерез на вентиле </param>
        /// <returns>Отображение сечения</returns>
        private SectionTraceViewPart GetCylinderView(double radius, Point3d startPnt, Point3d endPnt,
            Point3d orientation, bool isRotateByUgo)
        {
            CircleSectionItem crossSection = new CircleSectionItem(radius, 0, 0);
            
            // Both ends are rotated before the part is built, so the section follows the
            // orientation.
            RotatePoint(ref startPnt, orientation);
            RotatePoint(ref endPnt, orientation);

            var sectionTraceViewPart =
                SectionTraceViewPartCreator.CreatePart(startPnt, endPnt, crossSection, string.Empty, isRotateByUgo);
            sectionTraceViewPart.UseConnectorHeight = false;
            return sectionTraceViewPart;
        }

        /// <summary>
        /// Получение 3D представления задвижки
        /// </summary>
        /// <param name="radius">Радиус задвижки</param>
        /// <param name="length">Длина задвижки</param>
        /// <param name="orientation">Ориентация</param>
        /// <param name="isRotateByUgo"> Признак того, что нужно нужно повернуть перерез на вентиле </param>
        /// <param name="isThreeWay">Трехходовая задвижка</param>
        /// <returns>Отображения 3д задвижки</returns>
        private List<IViewPart> GetFixture3DViews(double radius, double length, Point3d orientation, bool isRotateByUgo, bool isThreeWay = false)
        {
            // The orientation is rounded per component before the three main cylinders use it; for
            // example, (0.7, 0.2, -0.6) becomes (1, 0, -1). The three-way cylinders below receive
            // the unrounded orientation.
            var x = Math.Round(orientation.X);
            var y = Math.Round(orientation.Y);
            var z = Math.Round(orientation.Z);
            Point3d oriAsPoint = new Point3d(x, y, z);
            // With radius r and length L, the body has radius r along X from -L/2 to L/2. The
            // collar has radius 1.1r over 0.8L, and the stem has radius r/3, rising on Z from r to
            // r + L/5.
            var views = new List<IViewPart>
            {
                GetCylinderView(
                    radius,
                    new Point3d(-length / 2, 0, 0), 
                    new Point3d(length / 2, 0, 0), 
                    oriAsPoint, isRotateByUgo),
                GetCylinderView(
                    radius * RadiusCoef, 
                    new Point3d(-length * 0.8 / 2, 0, 0),
                    new Point3d(length * 0.8 / 2, 0, 0),
                    oriAsPoint, isRotateByUgo),
                GetCylinderView(
                    radius / 3,
                    new Point3d(0, 0, radius),
                    new Point3d(0, 0, radius + length / 5), 
                    oriAsPoint, isRotateByUgo)
            };
            if (isThreeWay)
            {
                // Three-way fixtures add a body and a collar that run from the origin down Z, to
                // -L and -0.9L.
                views.Add(GetCylinderView(radius, Point3d.Zero, new Point3d(0, 0, -length), orientation, isRotateByUgo));
                views.Add(GetCylinderView(radius * RadiusCoef, Point3d.Zero, new Point3d(0, 0, -length * .9), orientation,
                    isRotateByUgo));
            }

            return views;
        }
        public List<IViewPart> Get3DViews(DbFixture dbFixture, double pipeRadius, Point3d orientation,
            bool isThreeWay)
        {
            // Always rotates by UGO, unlike the type-dispatching overloads, which pass on the
            // caller's flag.
            return Get3DViews(dbFixture, SelectDiameter, pipeRadius, orientation, isThreeWay, true);
        }

        private List<IViewPart> Get3DViews<T>(T dbFixture, Func<T, double> selectDiameter,double pipeRadius, Point3d orientation, bool isThreeWay, bool isRotateByUgo) where T:DbSizedPipingDevice
        {
            // Example: diameter 100 and pipeRadius 40 give max(50, 40) = 50, then 50 × 1.1 + 3 =
            // 58. With LengthDb 0 the length is 58 × 3 = 174. If both inputs are zero, the radius
            // is 12.5 × 1.1 + 3 = 16.75.
            double radius = Math.Max(selectDiameter(dbFixture) / 2, pipeRadius);
            if (radius.EqualsWithEpsilon(0))
                radius = DefaultRadius;
            radius *= RadiusCoef;
            radius += DefWallRadius;
            double length = dbFixture != null && dbFixture.LengthDb > 0 ? dbFixture.LengthDb : radius * LengthToRadiusRatio;
            return GetFixture3DViews(radius, length, orientation, isRotateByUgo, isThreeWay);
        }

        private List<IViewPart> GetDefault3DViews(double pipeRadius)
        {
            // The fallback sphere uses max(DefaultRadius, pipeRadius), with no RadiusCoef or wall
            // allowance; for example, pipeRadius 20 gives 20.
            return new List<IViewPart>(new[]
            {
                new SphereViewPart(Point3d.Zero, Math.Max(DefaultRadius, pipeRadius))
            });
        }

        public const double DefaultRadius = 12.5;
        public const double LengthToRadiusRatio = 3;
        private readonly ISettingsService _settingsService;
        private readonly IAcadLayerService _acadLayerService;
    }
}
