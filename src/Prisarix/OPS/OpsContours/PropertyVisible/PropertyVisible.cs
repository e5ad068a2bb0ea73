/*
 * Groups visibility filters for room extension properties. Each nested provider rejects a null
 * IOpsRoomExtension in its constructor and keeps it. Visible is computed afresh on every read from
 * the raised floor, raised ceiling and fire notification flags and from the fire zone structure.
 * Within each Compound/Entire pair, at most one filter is visible at a time, because the structure
 * cannot equal both values.
 */
using Prisarix.CAE.Contours;
using Prisarix.CAE.Localization;
using Prisarix.Kit.Reflection;
using Prisarix.OPS.GostTable;

namespace Prisarix.OPS.OpsContours.PropertyVisible;

/// <summary>
/// Only a container for the nested filter classes; it has no members of its own.
/// </summary>
public class PropertyVisible
{
    /// <summary>
    /// Visible exactly when the room has fire notification turned on.
    /// </summary>
    public sealed class OpsRoomExtensionHasFireNotification : IFilterPropertyProvider
    {
        private readonly IOpsRoomExtension _extension;

        public OpsRoomExtensionHasFireNotification(IOpsRoomExtension extension)
        {
            Guard.ThrowIf.Argument.IsNull(extension);

            _extension = extension;
        }

        public bool Visible
        {
            get
            {
                return _extension.HasFireNotification;
            }
        }
    }

    /// <summary>
    /// Visible exactly when the room has a raised ceiling, whatever its fire zone structure.
    /// </summary>
    public sealed class OpsRoomExtensionHasRaisedCeil : IFilterPropertyProvider
    {
        private readonly IOpsRoomExtension _extension;

        public OpsRoomExtensionHasRaisedCeil(IOpsRoomExtension extension)
        {
            Guard.ThrowIf.Argument.IsNull(extension);

            _extension = extension;
        }

        public bool Visible
        {
            get
            {
                return _extension.HasRaisedCeil;
            }
        }
    }

    /// <summary>
    /// Needs both a raised ceiling and CompoundRoomZone. Turning either off hides the property.
    /// </summary>
    public sealed class OpsRoomExtensionHasRaisedCeilAndCompoundFireZoneStructure : IFilterPropertyProvider
    {
        private readonly IOpsRoomExtension _extension;

        public OpsRoomExtensionHasRaisedCeilAndCompoundFireZoneStructure(IOpsRoomExtension extension)
        {
            Guard.ThrowIf.Argument.IsNull(extension);

            _extension = extension;
        }

        public bool Visible
        {
            get
            {
                return _extension.HasRaisedCeil
                       && _extension.FireZoneStructure == OpsRoomFireZoneStructure.CompoundRoomZone;
            }
        }
    }

    /// <summary>
    /// Needs a raised ceiling and EntireRoomZone. This is the counterpart of the compound ceiling
    /// filter for whole-room structures.
    /// </summary>
    public sealed class OpsRoomExtensionHasRaisedCeilAndEntireFireZoneStructure : IFilterPropertyProvider
    {
        private readonly IOpsRoomExtension _extension;

        public OpsRoomExtensionHasRaisedCeilAndEntireFireZoneStructure(IOpsRoomExtension extension)
        {
            Guard.ThrowIf.Argument.IsNull(extension);

            _extension = extension;
        }

        public bool Visible
        {
            get
            {
                return _extension.HasRaisedCeil
                       && _extension.FireZoneStructure == OpsRoomFireZoneStructure.EntireRoomZone;
            }
        }
    }

    /// <summary>
    /// Visible exactly when the room has a raised floor, whatever its fire zone structure.
    /// </summary>
    public sealed class OpsRoomExtensionHasRaisedFloor : IFilterPropertyProvider
    {
        private readonly IOpsRoomExtension _extension;

        public OpsRoomExtensionHasRaisedFloor(IOpsRoomExtension extension)
        {
            Guard.ThrowIf.Argument.IsNull(extension);

            _extension = extension;
        }

        public bool Visible
        {
            get
            {
                return _extension.HasRaisedFloor;
            }
        }
    }

    /// <summary>
    /// Needs both a raised floor and CompoundRoomZone. Turning either off hides the property.
    /// </summary>
    public sealed class OpsRoomExtensionHasRaisedFloorAndCompoundFireZoneStructure : IFilterPropertyProvider
    {
        private readonly IOpsRoomExtension _extension;

        public OpsRoomExtensionHasRaisedFloorAndCompoundFireZoneStructure(IOpsRoomExtension extension)
        {
            Guard.ThrowIf.Argument.IsNull(extension);

            _extension = extension;
        }

        public bool Visible
        {
            get
            {
                return _extension.HasRaisedFloor
                       && _extension.FireZoneStructure == OpsRoomFireZoneStructure.CompoundRoomZone;
            }
        }
    }

    /// <summary>
    /// Needs a raised floor and EntireRoomZone. This is the counterpart of the compound floor
    /// filter for whole-room structures.
    /// </summary>
    public sealed class OpsRoomExtensionHasRaisedFloorAndEntireFireZoneStructure : IFilterPropertyProvider
    {
        private readonly IOpsRoomExtension _extension;
        
        public OpsRoomExtensionHasRaisedFloorAndEntireFireZoneStructure(IOpsRoomExtension extension)
        {
            Guard.ThrowIf.Argument.IsNull(extension);

            _extension = extension;
        }

        public bool Visible
        {
            get
            {
                return _extension.HasRaisedFloor
                       && _extension.FireZoneStructure == OpsRoomFireZoneStructure.EntireRoomZone;
            }
        }
    }

    /// <summary>
    /// Depends only on the structure being CompoundRoomZone; the raised floor and ceiling flags are
    /// ignored.
    /// </summary>
    public sealed class OpsRoomExtensionIsCompoundFireZone : IFilterPropertyProvider
    {
        private readonly IOpsRoomExtension _extension;

        public OpsRoomExtensionIsCompoundFireZone(IOpsRoomExtension extension)
        {
            Guard.ThrowIf.Argument.IsNull(extension);

            _extension = extension;
        }

        public bool Visible
        {
            get
            {
                return _extension.FireZoneStructure == OpsRoomFireZoneStructure.CompoundRoomZone;
            }
        }
    }


    /// <summary>
    /// Depends only on the structure being EntireRoomZone. It is never true together with the
    /// compound filter above.
    /// </summary>
    public sealed class OpsRoomExtensionIsEntireFireZone : IFilterPropertyProvider
    {
        private readonly IOpsRoomExtension _extension;

        public OpsRoomExtensionIsEntireFireZone(IOpsRoomExtension extension)
        {
            Guard.ThrowIf.Argument.IsNull(extension);

            _extension = extension;
        }

        public bool Visible
        {
            get
            {
                return _extension.FireZoneStructure == OpsRoomFireZoneStructure.EntireRoomZone;
            }
        }
    }
}
