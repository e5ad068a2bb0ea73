using System.Linq;
using Prisarix.Data;

namespace Prisarix.PipingDB.Fittings.Joints
{
    /// <summary>
    /// A joint record of the pipe joint table: its category in the joint configuration and its branches.
    /// Records the joint configuration makes for itself are marked <see cref="AutoFill"/>.
    /// </summary>
    public abstract class DbTubeBaseJoint : DbKit
    {
        /// <summary>Makes a record holding an empty branch list.</summary>
        protected DbTubeBaseJoint()
        {
            Children.Add(new DbPipeBranchList());
        }

        /// <summary>The record's name.</summary>
        [DataFieldPrimitive(Name = "DbName", Main = true)]
        public override string DbName { get; set; } = string.Empty;

        /// <summary>The category of the joint in the joint configuration (system, group, fitting).</summary>
        [DataFieldPrimitive(Name = "JointCategory", Visible = false)]
        public string JointCategory { get; set; } = string.Empty;

        /// <summary>Whether the joint configuration made the record rather than a user.</summary>
        [DataFieldPrimitive(Name = "AutoFill", Visible = false)]
        public bool AutoFill { get; set; }

        /// <summary>
        /// The branches of the joint, in the order of the joint's branches: the record's branch list child, which
        /// a stored structure replaces when it is read back.
        /// </summary>
        public DbPipeBranchList Branches => GetChildren<DbPipeBranchList>().First();

        /// <summary>The record is listed under its joint category.</summary>
        public override string Category
        {
            get => JointCategory;
            set => JointCategory = value ?? string.Empty;
        }

        /// <summary>The text shown for the record: its name.</summary>
        public override string Text
        {
            get => DbName;
            set => DbName = value ?? string.Empty;
        }
    }
}
