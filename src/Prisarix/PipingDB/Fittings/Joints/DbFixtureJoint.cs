using Prisarix.Data;
using Prisarix.PipingDB.Localization;
using Prisarix.PipingDB.Valves;
using Prisarix.Studio.Reflection;

namespace Prisarix.PipingDB.Fittings.Joints
{
    /// <summary>
    /// A joint of pipes made with a catalogue fixture (a valve, a tap, a meter ...) set on the end of one
    /// pipe or between two pipes. A new record has two branches; the joint configuration fills as many
    /// as the fixture joins.
    /// </summary>
    [ItemSerializable]
    [DataType(Name = "FixtureJoint", Text = PipingDBLocalizationDictionary.Арматура)]
    public sealed class DbFixtureJoint : DbTubeBaseJoint
    {
        /// <summary>Makes a record with the two branches of a fixture between two pipes.</summary>
        public DbFixtureJoint()
        {
            Branches.Resize(2);
        }

        /// <summary>The kind of the fixture.</summary>
        [DataFieldPrimitive(Name = "JointType", Visible = false)]
        public PipeFixtureType JointType { get; set; }

        /// <summary>Whether the fixture stands on an open pipe end or between two pipes.</summary>
        [DataFieldPrimitive(Name = "ConnectionMethod", Visible = false)]
        public ConnectionMethodType ConnectionMethod { get; set; } = ConnectionMethodType.Angle;

        /// <summary>
        /// The catalogue fixture of the joint, or null while none is set. Not a parent field of the table: the data
        /// model links a parent field to the one data type of its property's type, and DbFixture is the abstract base of
        /// several tables (a parent field to it has no related type and stops the data model's build). So the record's
        /// structure keeps it as a typed reference, its table and id, as a branch keeps its pipe.
        /// </summary>
        [DatabaseSerializable(PropertyType = DbSerializablePropertyType.DbObjectRef)]
        public DbFixture Fixture { get; set; }

        /// <summary>The id of <see cref="Fixture"/>, or -1 while none is set.</summary>
        public int GetJointElementDbId() => Fixture?.DbId ?? -1;
    }
}
