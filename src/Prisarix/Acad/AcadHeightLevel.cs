using System;
using System.Collections.Generic;
using System.Linq;

namespace Prisarix.Acad
{
    /// <summary>
    /// One height of a vertical structure with every object that meets the structure there.
    /// </summary>
    public sealed class AcadHeightLevel
    {
        /// <summary>
        /// Heights closer than this fall on the same level.
        /// </summary>
        public const double LevelTolerance = 0.00001;

        public AcadHeightLevel(double level)
        {
            Level = level;
        }

        /// <summary>
        /// Height of the level.
        /// </summary>
        public double Level { get; }

        /// <summary>
        /// The points at this height.
        /// </summary>
        public List<AcadLevelPipe> LevelPipes { get; } = new List<AcadLevelPipe>();

        /// <summary>
        /// UP for the top level, DOWN for the bottom one, MIDLE between.
        /// </summary>
        public AcadJointType LevelType { get; set; } = AcadJointType.MIDLE;

        /// <summary>
        /// True when the level is the upper end of a device that spans a height range.
        /// </summary>
        public bool IsUpperObjectJoint => LevelPipes.Any(pipe => pipe.IsUpperObjectJoint);

        /// <summary>
        /// Groups the points by height, lowest level first; points whose heights differ by less
        /// than <see cref="LevelTolerance"/> share a level, which takes the height of its lowest point.
        /// </summary>
        public static List<AcadHeightLevel> GetHeightLevels(List<AcadLevelPipe> pipes)
        {
            var levels = new List<AcadHeightLevel>();
            if (pipes == null)
            {
                return levels;
            }

            AcadHeightLevel current = null;
            foreach (var pipe in pipes.Where(p => p != null).OrderBy(p => p.Level))
            {
                if (current == null || Math.Abs(pipe.Level - current.Level) >= LevelTolerance)
                {
                    current = new AcadHeightLevel(pipe.Level);
                    levels.Add(current);
                }

                current.LevelPipes.Add(pipe);
            }

            return levels;
        }

        public override string ToString() => Level + " (" + LevelPipes.Count + ")";
    }
}
