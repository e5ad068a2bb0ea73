using Prisarix.Data;
using Prisarix.Studio.Reflection;
using Prisarix.WS.DbObjects;

namespace Prisarix.PipingDB.Fittings.Joints
{
    /// <summary>
    /// One branch of a joint record: the catalogue pipe that comes into the joint there, and the shift of the
    /// pipe's end from the joint's centre.
    /// </summary>
    [ItemSerializable]
    public sealed class DbPipeBranch : DbKitItem
    {
        private IDbPipe _utilityObject;

        /// <summary>The catalogue pipe of the branch, or null while none is set.</summary>
        [DatabaseSerializable(PropertyType = DbSerializablePropertyType.DbObject)]
        public IDbPipe UtilityObject
        {
            get => _utilityObject;
            set
            {
                _utilityObject = value;
                OnTextChanged();
            }
        }

        /// <summary>How far the pipe's end stands back from the joint's centre, in millimetres.</summary>
        [DatabaseSerializable]
        public double GeomShift { get; set; }

        /// <summary>The pipe's name, or empty while no pipe is set.</summary>
        public override string Text
        {
            get => UtilityObject?.DbName ?? string.Empty;
            set { }
        }
    }
}
