namespace Prisarix.PipingDB.Fittings.Joints
{
    /// <summary>
    /// The kind of a pipe joint record. The joint configuration writes the kind of its branches into a new
    /// record, and each match service reads back the records of one kind; some kinds carry two names, the
    /// name the configuration uses and the name the records were checked under, and both name one value.
    /// </summary>
    public enum PipeJointType
    {
        /// <summary>Two pipes meeting at an angle, joined by an elbow.</summary>
        Angle = 0,

        /// <summary>The angle joint, under the name the records are checked with.</summary>
        PIPE_JOINT = Angle,

        /// <summary>The angle joint, under the name of its fitting.</summary>
        Elbow = Angle,

        /// <summary>Three pipes joined by a tee.</summary>
        Tee = 1,

        /// <summary>Four pipes in one plane joined by a cross.</summary>
        Cross = 2,

        /// <summary>The plane cross, under the name of its fitting.</summary>
        CrossFitting = Cross,

        /// <summary>Four pipes in two planes joined by a biplanar cross.</summary>
        BiplanarCross = 3,

        /// <summary>The biplanar cross, under the name of its fitting.</summary>
        CrossBiplanar = BiplanarCross,

        /// <summary>Two pipes of one line joined by a reducer (a muff).</summary>
        Reducer = 4,

        /// <summary>The reducer joint, under the name of its fitting.</summary>
        Muff = Reducer,

        /// <summary>The reducer joint between straight tubes.</summary>
        BaseTubeMuff = Reducer,

        /// <summary>The open end of a pipe closed by a gag.</summary>
        Gag = 5,

        /// <summary>A pipe branching off another through a branch pipe.</summary>
        Branch = 6,

        /// <summary>The branch joint, under the name of its fitting.</summary>
        BranchPipe = Branch,

        /// <summary>The branch joint, under the name the match service reads it with.</summary>
        ToBranchingPipe = Branch
    }
}
