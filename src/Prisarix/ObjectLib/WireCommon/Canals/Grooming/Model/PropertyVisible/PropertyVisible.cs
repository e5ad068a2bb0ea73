/*
 * Each nested provider wraps one canal or space item, refuses a null item in its constructor, and
 * decides a property's visibility from that item's type. Visible is worked out on every read and
 * not cached, so when the wrapped item's type changes, the next read follows it without building a
 * new provider.
 */
using System.Collections.Generic;
using System.Linq;
using Prisarix.Kit.Reflection;
using Prisarix.ObjectLib.WireCommon.Db.DbWireCanals;
using Prisarix.SCS;

namespace Prisarix.ObjectLib.WireCommon.Canals.Grooming.Model.PropertyVisible;

/// <summary>
/// Visibility rules that show a property only for certain canal or space types.
/// </summary>
public class PropertyVisible
{
    public sealed class CanalTypeCableOrTubeRestrictedByNumber : IFilterPropertyProvider
    {
        /// <summary>
        /// Only the canal type and the cable restriction kind of this canal are read.
        /// </summary>
        private readonly ICanalTypeRestrict _canal;

        public CanalTypeCableOrTubeRestrictedByNumber(ICanalTypeRestrict canal)
        {
            Guard.ThrowIf.Argument.IsNull(canal);

            _canal = canal;
        }

        /// <summary>
        /// Shown only for tube or tube-group canals whose cable restriction is by number; any other
        /// canal type hides it.
        /// </summary>
        public bool Visible => (_canal.CanalType == ScsCanalTypeEnum.TUBE ||
                                _canal.CanalType == ScsCanalTypeEnum.TUBE) &&
                               _canal.RestrictCablesType.Equals(ScsRestrictionCablesInCanalEnum.BY_NUMBER);
    }

    /// <summary>
    /// Only CIRCLE shows the property; a LINEAR or RECT space keeps it hidden, unlike
    /// SpaceTypeCircleLinearRect.
    /// </summary>
    public sealed class SpaceTypeCircle : IFilterPropertyProvider
    {
        private readonly ISpaceType _item;

        public SpaceTypeCircle(ISpaceType item)
        {
            // The null check happens once here; Visible then reads _item with no further check.
            Guard.ThrowIf.Argument.IsNull(item);

            _item = item;
        }

        public bool Visible => _item.SpaceType.Equals(GroomingSpaceTypeEnum.CIRCLE);
    }

    public sealed class SpaceTypeCircleLinearRect : IFilterPropertyProvider
    {
        private readonly ISpaceType _item;

        public SpaceTypeCircleLinearRect(ISpaceType item)
        {
            Guard.ThrowIf.Argument.IsNull(item);

            _item = item;
        }

        /// <summary>
        /// True for circle, linear and rectangular spaces; every other space type hides the
        /// property.
        /// </summary>
        public bool Visible => new List<GroomingSpaceTypeEnum> {
                GroomingSpaceTypeEnum.CIRCLE, 
                GroomingSpaceTypeEnum.LINEAR, 
                GroomingSpaceTypeEnum.RECT
            }
            .Any(v => v.Equals(_item.SpaceType));
    }

    /// <summary>
    /// This is the narrowest of the rectangle checks: a LINEAR space hides the property here but
    /// shows it under SpaceTypeRectOrLinear.
    /// </summary>
    public sealed class SpaceTypeRect : IFilterPropertyProvider
    {
        private readonly ISpaceType _item;

        public SpaceTypeRect(ISpaceType item)
        {
            Guard.ThrowIf.Argument.IsNull(item);

            _item = item;
        }

        public bool Visible => _item.SpaceType.Equals(GroomingSpaceTypeEnum.RECT);
    }

    public sealed class SpaceTypeRectOrLinear : IFilterPropertyProvider
    {
        private readonly ISpaceType _item;

        public SpaceTypeRectOrLinear(ISpaceType item)
        {
            Guard.ThrowIf.Argument.IsNull(item);

            _item = item;
        }

        /// <summary>
        /// This compares with == where the other providers call Equals; for enum values both give
        /// the same result, so LINEAR, for example, yields true.
        /// </summary>
        public bool Visible => _item.SpaceType == GroomingSpaceTypeEnum.RECT || _item.SpaceType == GroomingSpaceTypeEnum.LINEAR;
    }
}
