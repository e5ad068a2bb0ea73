/*
 * Supplies visibility predicates for database property editors. Each nested class wraps one source
 * object (application information, a cover type provider, an accessory unit or a shell utility)
 * and maps that object's current enum value to Visible. The value is read on every access, so the
 * answer follows later changes to the wrapped object. Where the value sets overlap, one value
 * enables several properties: SEL_DELW, for instance, makes both the accessory height and the
 * width visible.
 */
namespace Prisarix.ObjectLib.WireCommon.Db.PropertyVisible
{
    using Prisarix.Kit.Reflection;
    using Prisarix.ObjectLib.WireCommon.Db.DbScs;
    using Prisarix.ObjectLib.WireCommon.Db.DbScs.Boards;
    using Prisarix.ObjectLib.WireCommon.Db.DbWireCanals;
    using Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.TrayCanal.DbAccessories;
    using Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.TrayCanal.DbCover;
    using Prisarix.Studio;
    using Prisarix.Studio.Utils;
    using System.Collections.Generic;
    using System.Linq;
    using DbGutterConfig = Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.TrayCanal.DbGutterConfig;

    /// <summary>
    /// Acts only as a container for the providers and holds no state of its own.
    /// </summary>
    public class PropertyVisible
    {
        /// <summary>
        /// The property is visible for the SCS or OPS application types. Any other value falls to
        /// the discard arm and hides the property.
        /// </summary>
        public sealed class AppTypeIsScsOrOps : IFilterPropertyProvider
        {
            private readonly IApplicationInformation _applicationInformation;
            public AppTypeIsScsOrOps(IApplicationInformation applicationInformation)
            {
                Guard.ThrowIf.Argument.IsNull(applicationInformation, nameof(applicationInformation));
                _applicationInformation = applicationInformation;
            }

            /// <inheritdoc/>
            public bool Visible => _applicationInformation.ApplicationType switch
            {
                ApplicationTypeEnum.SCS or ApplicationTypeEnum.OPS => true,
                _ => false,
            };
        }

        public sealed class IsSimpleCover : IFilterPropertyProvider
        {
            private readonly ICoverTypeProvider _coverType;

            public IsSimpleCover(ICoverTypeProvider coverType)
            {
                Guard.ThrowIf.Argument.IsNull(coverType, nameof(coverType));
                _coverType = coverType;
            }

            /// <inheritdoc/>
            public bool Visible => IsSimple();

            /// <summary>
            /// Builds a fresh list on each call and checks it for membership. BEND and both
            /// vertical bend kinds count as simple; anything else, such as TRIPLE, does not.
            /// </summary>
            private bool IsSimple()
            {
                var simplesList = new List<ScsGcCoverType>
                {
                    ScsGcCoverType.BEND,
                    ScsGcCoverType.VERTICAL_BEND_INNER,
                    ScsGcCoverType.VERTICAL_BEND_OUTER
                };
                return simplesList.Any(v => _coverType.CoverType == v);
            }
        }

        public sealed class IsComplexCover : IFilterPropertyProvider
        {
            private readonly ICoverTypeProvider _coverType;

            public IsComplexCover(ICoverTypeProvider coverType)
            {
                Guard.ThrowIf.Argument.IsNull(coverType, nameof(coverType));
                _coverType = coverType;
            }

            /// <inheritdoc/>
            public bool Visible => IsComplex();

            /// <summary>
            /// TRIPLE, CROSS and HORIZONTAL_PASSAGE count as complex. This set shares no member
            /// with the simple set, so one cover type never makes both visible. A type that is in
            /// neither set hides both.
            /// </summary>
            private bool IsComplex()
            {
                var handle = new List<ScsGcCoverType>
                {
                    ScsGcCoverType.TRIPLE,
                    ScsGcCoverType.CROSS,
                    ScsGcCoverType.HORIZONTAL_PASSAGE,
                };
                return handle.Any(v => _coverType.CoverType == v);
            }
        }

        /// <summary>
        /// Height is shown for SEL_H, SEL_DELW and SEL_DEL_H; every other select type hides it.
        /// </summary>
        public sealed class IsDbScsGcAccessoryUnitHeight : IFilterPropertyProvider
        {
            private readonly IDbScsGcAccessoryUnit _unit;

            public IsDbScsGcAccessoryUnitHeight(IDbScsGcAccessoryUnit unit)
            {
                Guard.ThrowIf.Argument.IsNull(unit, nameof(unit));
                _unit = unit;
            }

            /// <inheritdoc/>
            public bool Visible => _unit.AccessorySelectType switch
            {
                DbGcMsAcceesorySelectType.SEL_H or
                DbGcMsAcceesorySelectType.SEL_DELW or
                DbGcMsAcceesorySelectType.SEL_DEL_H => true,
                _ => false,
            };
        }

        /// <summary>
        /// Pass width is shown only for SEL_DELPASS and SEL_PASS_W_DEL. That set has no value in
        /// common with the height set or the width set, so for these two values neither height nor
        /// width is shown.
        /// </summary>
        public sealed class IsDbScsGcAccessoryUnitPassWidth : IFilterPropertyProvider
        {
            private readonly IDbScsGcAccessoryUnit _unit;

            public IsDbScsGcAccessoryUnitPassWidth(IDbScsGcAccessoryUnit unit)
            {
                _unit = unit;
            }

            /// <inheritdoc/>
            public bool Visible => _unit.AccessorySelectType switch
            {
                DbGcMsAcceesorySelectType.SEL_DELPASS or
                    DbGcMsAcceesorySelectType.SEL_PASS_W_DEL => true,
                _ => false,
            };
        }

        /// <summary>
        /// Width is shown for SEL_W, SEL_DELW and SEL_DELH_W. SEL_DELW is the only value in both
        /// this set and the height set, so it shows height and width together. SEL_DEL_H shows only
        /// height and SEL_DELH_W shows only width.
        /// </summary>
        public sealed class IsDbScsGcAccessoryUnitWidth : IFilterPropertyProvider
        {
            private readonly IDbScsGcAccessoryUnit _unit;

            public IsDbScsGcAccessoryUnitWidth(IDbScsGcAccessoryUnit unit)
            {
                Guard.ThrowIf.Argument.IsNull(unit, nameof(unit));
                _unit = unit;
            }

            /// <inheritdoc/>
            public bool Visible => _unit.AccessorySelectType switch
            {
                DbGcMsAcceesorySelectType.SEL_W or
                DbGcMsAcceesorySelectType.SEL_DELW or
                DbGcMsAcceesorySelectType.SEL_DELH_W => true,
                _ => false,
            };
        }

        /// <summary>
        /// True for DIN_RAIL or TS_HAT_RAIL. It is therefore true in every case where
        /// IsDbShellUtilityTypeRail is true, and also for TS_HAT_RAIL, which that check leaves out.
        /// </summary>
        public sealed class IsDbShellUtilityTypeDuctOrRail : IFilterPropertyProvider
        {
            private readonly IDbScsShellUtility _utility;

            public IsDbShellUtilityTypeDuctOrRail(IDbScsShellUtility utility)
            {
                Guard.ThrowIf.Argument.IsNull(utility, nameof(utility));
                _utility = utility;
            }

            /// <inheritdoc/>
            public bool Visible => _utility.DbShellUtilityType switch
            {
                ScsShellUtilityTypeEnum.DIN_RAIL or ScsShellUtilityTypeEnum.TS_HAT_RAIL => true,
                _ => false,
            };
        }

        /// <summary>
        /// Checks DIN_RAIL alone, so a TS_HAT_RAIL utility passes the duct-or-rail check but fails
        /// this one.
        /// </summary>
        public sealed class IsDbShellUtilityTypeRail : IFilterPropertyProvider
        {
            private readonly IDbScsShellUtility _utility;

            public IsDbShellUtilityTypeRail(IDbScsShellUtility utility)
            {
                Guard.ThrowIf.Argument.IsNull(utility, nameof(utility));
                _utility = utility;
            }

            /// <inheritdoc/>
            public bool Visible => _utility.DbShellUtilityType == ScsShellUtilityTypeEnum.DIN_RAIL;
        }

        /// <summary>
        /// OTHER lies outside both rail sets. An OTHER utility therefore hides the properties gated
        /// by the two rail checks and shows only those gated here.
        /// </summary>
        public sealed class IsDbShellUtilityTypeAreOther : IFilterPropertyProvider
        {
            private readonly IDbScsShellUtility _utility;

            public IsDbShellUtilityTypeAreOther(IDbScsShellUtility utility)
            {
                Guard.ThrowIf.Argument.IsNull(utility, nameof(utility));
                _utility = utility;
            }

            /// <inheritdoc/>
            public bool Visible => _utility.DbShellUtilityType == ScsShellUtilityTypeEnum.OTHER;
        }
    }
}
