/*
 * Holds the placement of a pipe piece: centre, radius, length, three rotation angles and its
 * database pipe record, as plain settable properties with no checks.
 */
using Prisarix.Utils.Point3d;
using Prisarix.WS.DbObjects;

namespace Prisarix.Heating.Nets.Radiators
{
    public sealed class PipeFragment
    {
        public Point3d Center { get; set; }

        public double Radius { get; set; }

        public double Length { get; set; }

        public double AlphaRot { get; set; }

        public double BetaRot { get; set; }

        public double GammaRot { get; set; }

        public DbPipe DbPipe { get; set; }
    }
}
