namespace Prisarix.PipingDB.Fittings.Joints
{
    /// <summary>
    /// A joint record made with a fitting: its branches and the angles between them, in degrees.
    /// </summary>
    public interface IDbFittingTubeJoint
    {
        /// <summary>The branches of the joint.</summary>
        DbPipeBranchList Branches { get; }

        /// <summary>The angle of the first branch.</summary>
        double FirstBranchAngle { get; }

        /// <summary>The angle of the second branch.</summary>
        double SecondBranchAngle { get; }

        /// <summary>The angle of the third branch.</summary>
        double ThirdBranchAngle { get; }
    }
}
