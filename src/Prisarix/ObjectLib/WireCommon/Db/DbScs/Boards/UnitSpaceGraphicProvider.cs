/*
 * Supplies, as a single shared instance, the graphic and dimensions for one rack unit: 19 inches
 * wide, 1.75 inches tall and zero deep. The graphic is a flat rectangle in the Y=0 plane, spanning
 * LeftX to RightX in X and centred on zero in Z.
 */
using System.Collections.Generic;
using Prisarix.CAE.Db.Space;
using Prisarix.Graphic.EntityGraphics;
using Prisarix.Graphic.Interfaces;
using Prisarix.Utils.Point3d;

namespace Prisarix.ObjectLib.WireCommon.Db.DbScs.Boards
{
    public sealed class UnitSpaceGraphicProvider : IDbGraphicProvider, IObjectWithDimensions
    {
        public static UnitSpaceGraphicProvider Instance { get; } = new UnitSpaceGraphicProvider();

        /// <summary>
        /// Corner Z values are plus or minus 1.75 × 25.4 / 2 = 22.225 mm, so the rectangle is
        /// exactly one unit tall, matching Height.
        /// </summary>
        private readonly IDbGraphic _dbGraphics = new DbSpaceGraphics(new List<IShellEntity>
        {
            new ShellEntity(new Mesh(
                new List<Point3d>
                {
                    new Point3d(RightX, 0, -FromInchesToMm(1.75) / 2),
                    new Point3d(RightX, 0, +FromInchesToMm(1.75) / 2),
                    new Point3d(LeftX, 0, +FromInchesToMm(1.75) / 2),
                    new Point3d(LeftX, 0, -FromInchesToMm(1.75) / 2)
                },
                new List<int> {4, 3, 0, 1, 2}), new EntityColor(0.7, 0, 0.7, 0.3))
        });

        /// <summary>
        /// With the constants below, this is (8.7376 − 473.8624) / 2 = −232.5624.
        /// </summary>
        internal static double CenterX => (RightX + LeftX) / 2.0;
        private const double RightX = 8.737599999999999;
        private const double LeftX = -473.86240000000004;
        private const double MmInInch = 25.4;

        /// <summary>
        /// 19 × 25.4 = 482.6 mm, which equals RightX − LeftX (8.7376 + 473.8624), so the mesh width
        /// matches Width.
        /// </summary>
        public double Width => FromInchesToMm(19);

        private static double FromInchesToMm(double inches)
        {
            return inches * MmInInch;
        }

        public double Height => FromInchesToMm(1.75);

        public double Depth => 0;

        public IDbGraphic Db3dView => _dbGraphics;

        /// <summary>
        /// A fixed −1 is returned because this provider is not a stored database object.
        /// </summary>
        public int DbId => -1;
    }
}
