/*
 * Read-only providers for the stand height properties. Each combines the floor auto-height check
 * with the stand type, so one locks height editing on Down stands and the other on Up stands. The
 * floor check is evaluated once, when the provider is constructed, while StandType is read again
 * on every ReadOnly access.
 */
using Prisarix.Acad.VerticalStructures.IFaces;
using Prisarix.Kit.Reflection;
using Prisarix.Utils;

namespace Prisarix.Acad.Net.VerticalObjects.PropertyReadOnly
{
    public class PropertyReadOnly
    {
        public sealed class StandTypeIsDownAndHeightIsReadOnly : IReadOnlyPropertyProvider
        {
            private readonly IVerticalStructureObject _object;
            /// <summary>
            /// Cached at construction, so a later change to the floor's auto-height flag is not
            /// seen by an existing provider.
            /// </summary>
            private readonly bool _showHeight;

            public StandTypeIsDownAndHeightIsReadOnly(IVerticalStructureObject structureObject)
            {
                Guard.ThrowIf.Argument.IsNull(structureObject);
                _object = structureObject;
                _showHeight = IsVerticalStructureObjectHeightsReadOnly
                    .IsHeightsReadOnly(_object);
            }

            /// <summary>
            /// True for Down stands or when floor auto-heights apply. AcadVerticalStand puts this
            /// provider on UpHeight.
            /// </summary>
            public bool ReadOnly => _showHeight || _object.StandType == VerticalStandType.Down;
        }

        public sealed class StandTypeIsUpAndHeightIsReadOnly : IReadOnlyPropertyProvider
        {
            private readonly IVerticalStructureObject _object;
            private readonly bool _showHeight;

            public StandTypeIsUpAndHeightIsReadOnly(IVerticalStructureObject structureObject)
            {
                Guard.ThrowIf.Argument.IsNull(structureObject);
                _object = structureObject;
                _showHeight = IsVerticalStructureObjectHeightsReadOnly
                    .IsHeightsReadOnly(_object);
            }

            /// <summary>
            /// True for Up stands or when floor auto-heights apply. AcadVerticalStand puts this
            /// provider on DownHeight.
            /// </summary>
            public bool ReadOnly => _showHeight || _object.StandType == VerticalStandType.Up;
        }
    }
}
