using Prisarix.Data;
using Prisarix.PipingDB.Localization;
using Prisarix.WS.DbObjects;
using Prisarix.Studio.Reflection;

namespace Prisarix.PipingDB.Fittings.Joints
{
    /// <summary>
    /// A joint of pipes made with a fitting: the kind of joint, how the pipes are joined, the angles between
    /// the branches, and the catalogue fitting of the kind (elbow, tee, cross, biplanar cross, reducer, gag or
    /// branch pipe). Setting <see cref="JointType"/> gives the record as many branches as the kind has.
    /// </summary>
    [ItemSerializable]
    [DataType(Name = "TubeJoint", Text = PipingDBLocalizationDictionary.Fitting)]
    public sealed class DbTubeJoint : DbTubeBaseJoint, IDbFittingTubeJoint
    {
        private PipeJointType _jointType;

        /// <summary>Makes an angle joint record with its two branches.</summary>
        public DbTubeJoint()
        {
            Branches.Resize(BranchCountOf(_jointType));
        }

        /// <summary>The kind of the joint.</summary>
        [DataFieldPrimitive(Name = "JointType", Visible = false)]
        public PipeJointType JointType
        {
            get => _jointType;
            set
            {
                _jointType = value;
                Branches.Resize(BranchCountOf(value));
            }
        }

        /// <summary>How the pipes are joined.</summary>
        [DataFieldPrimitive(Name = "JoinMethod")]
        public JoinMethodType JoinMethod { get; set; } = JoinMethodType.Join;

        /// <summary>The angle between the main pipes (of an angle joint, or of a tee's run and branch).</summary>
        [DataFieldPrimitive(Name = "MainAngle", Text = PipingDBLocalizationDictionary.Угол)]
        public double MainAngle { get; set; }

        /// <inheritdoc />
        [DataFieldPrimitive(Name = "FirstBranchAngle", Text = PipingDBLocalizationDictionary.УголПервойВетки)]
        public double FirstBranchAngle { get; set; }

        /// <inheritdoc />
        [DataFieldPrimitive(Name = "SecondBranchAngle", Text = PipingDBLocalizationDictionary.УголВторойВетки)]
        public double SecondBranchAngle { get; set; }

        /// <inheritdoc />
        [DataFieldPrimitive(Name = "ThirdBranchAngle", Text = PipingDBLocalizationDictionary.УголТретьейВетки)]
        public double ThirdBranchAngle { get; set; }

        /// <summary>The elbow of an angle joint, or null.</summary>
        [DataFieldParent(Name = "Elbow", Text = PipingDBLocalizationDictionary.Отвод)]
        public DbElbow Elbow { get; set; }

        /// <summary>The tee of a tee joint, or null.</summary>
        [DataFieldParent(Name = "Tee", Text = PipingDBLocalizationDictionary.Тройник)]
        public DbTee Tee { get; set; }

        /// <summary>The cross of a plane cross joint, or null.</summary>
        [DataFieldParent(Name = "Cross", Text = PipingDBLocalizationDictionary.Кросс)]
        public DbCross Cross { get; set; }

        /// <summary>The cross of a biplanar cross joint, or null.</summary>
        [DataFieldParent(Name = "CrossBiplanar", Text = PipingDBLocalizationDictionary.ДвойнойКрестВПлоскости)]
        public DbCrossBiplanar CrossBiplanar { get; set; }

        /// <summary>The reducer (muff) of a reducer joint, or null.</summary>
        [DataFieldParent(Name = "Reducer", Text = PipingDBLocalizationDictionary.Муфта)]
        public DbMuff Reducer { get; set; }

        /// <summary>The gag closing a pipe's end, or null.</summary>
        [DataFieldParent(Name = "Gag", Text = PipingDBLocalizationDictionary.Заглушка)]
        public DbGag Gag { get; set; }

        /// <summary>The branch pipe of a branch joint, or null.</summary>
        [DataFieldParent(Name = "BranchPipe", Text = PipingDBLocalizationDictionary.Патрубок)]
        public DbBranchPipe BranchPipe { get; set; }

        /// <summary>The catalogue fitting of the joint's kind, or null while none is set.</summary>
        public IDbObject GetJointElementDb() => JointType switch
        {
            PipeJointType.Angle => Elbow,
            PipeJointType.Tee => Tee,
            PipeJointType.Cross => Cross,
            PipeJointType.BiplanarCross => CrossBiplanar,
            PipeJointType.Reducer => Reducer,
            PipeJointType.Gag => Gag,
            PipeJointType.Branch => BranchPipe,
            _ => null
        };

        /// <summary>The id of <see cref="GetJointElementDb"/>, or -1 while no fitting is set.</summary>
        public int GetJointElementDbId() => GetJointElementDb()?.DbId ?? -1;

        /// <summary>The number of branches a joint of the kind has.</summary>
        private static int BranchCountOf(PipeJointType jointType) => jointType switch
        {
            PipeJointType.Gag => 1,
            PipeJointType.Tee => 3,
            PipeJointType.Cross => 4,
            PipeJointType.BiplanarCross => 4,
            _ => 2
        };
    }
}
