/*
 * Groups IFilterPropertyProvider implementations that decide whether a fitting's related property
 * is shown. Each one receives an IDbScsGcFitting in its constructor and rejects null there.
 * Visible reads FittingType, and for the custom angle also a bend-type field, on every access. The
 * answer therefore follows the fitting's current state, not its state at construction. The outer
 * class has no members of its own and only serves as a container.
 */
using System.Collections.Generic;
using System.Linq;
using Prisarix.Common.Guard;
using Prisarix.Kit.Reflection;
using Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.TrayCanal.DbGutterConfig;

namespace Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.TrayCanal.DbJointUnits.PropertyVisible
{
    public class PropertyVisible
    {
        /// <summary>
        /// Отображать виджет выбора типа угла изгиба.
        /// <remarks>Отображается в том случае, если в типе элемента лотка, выбран "Изгиб горизонтальный".</remarks>
        /// </summary>
        public sealed class DbScsGcFittingIsBendTypeVisible : IFilterPropertyProvider
        {
            /// <summary>
            /// Only the reference is kept; nothing is copied from the fitting at construction.
            /// </summary>
            private readonly IDbScsGcFitting _fitting;

            public DbScsGcFittingIsBendTypeVisible(IDbScsGcFitting fitting)
            {
                // Rejecting null here is what lets every Visible getter dereference _fitting
                // without a check.
                ThrowIf.Argument.IsNull(fitting, nameof(fitting));
                _fitting = fitting;
            }

            /// <summary>
            /// True only for BEND. Vertical and universal bends have their own providers below.
            /// </summary>
            public bool Visible => _fitting.FittingType == ScsGutterFittingTypeEnum.BEND;
        }

        /// <summary>
        /// Отображение для элементов лотка c обозначением "крышка".
        /// </summary>
        public sealed class DbScsGcFittingIsCoveredVisibility : IFilterPropertyProvider
        {
            private readonly IDbScsGcFitting _fitting;

            public DbScsGcFittingIsCoveredVisibility(IDbScsGcFitting fitting)
            {
                ThrowIf.Argument.IsNull(fitting, nameof(fitting));
                _fitting = fitting;
            }

            /// <summary>
            /// A new list is built on each read. True for JOINT, COLLAR, CORK and OTHER; for
            /// example, BEND gives false.
            /// </summary>
            public bool Visible => new List<ScsGutterFittingTypeEnum>
            {
                ScsGutterFittingTypeEnum.JOINT,
                ScsGutterFittingTypeEnum.COLLAR,
                ScsGutterFittingTypeEnum.CORK,
                ScsGutterFittingTypeEnum.OTHER
            }.Any(ftype => _fitting.FittingType == ftype);
        }

        /// <summary>
        /// Отображение размера выбора произвольного угла для фитинга.
        /// </summary>
        public sealed class DbScsGcFittingIsCustomBendAngleVisibile : IFilterPropertyProvider
        {
            private readonly IDbScsGcFitting _fitting;

            public DbScsGcFittingIsCustomBendAngleVisibile(IDbScsGcFitting fitting)
            {
                ThrowIf.Argument.IsNull(fitting, nameof(fitting));
                _fitting = fitting;
            }

            public bool Visible
            {
                get
                {
                    // Each bend kind reads its own type field. For example, BEND with BendType
                    // OTHER gives true. VERTICAL_BEND_INNER looks at VerticalBendType only, so a
                    // BendType of OTHER there does not count. Fitting types not listed fall
                    // through to false.
                    switch (_fitting.FittingType)
                    {
                        case ScsGutterFittingTypeEnum.BEND:
                            if (_fitting.BendType == ScsBendTypeEnum.OTHER)
                            {
                                return true;
                            }

                            break;

                        case ScsGutterFittingTypeEnum.VERTICAL_BEND_INNER:
                        case ScsGutterFittingTypeEnum.VERTICAL_BEND_OUTER:
                            if (_fitting.VerticalBendType == ScsVerticalBendTypeEnum.OTHER)
                            {
                                return true;
                            }

                            break;

                        case ScsGutterFittingTypeEnum.VERTICAL_BENT_UNIVERSE:
                            if (_fitting.VerticalUniversalBendType == ScsVerticalUniversalBendTypeEnum.OTHER)
                            {
                                return true;
                            }

                            break;
                    }

                    return false;
                }
            }
        }

        public sealed class DbScsGcFittingIsDbOtherNameVisible : IFilterPropertyProvider
        {
            private readonly IDbScsGcFitting _fitting;

            public DbScsGcFittingIsDbOtherNameVisible(IDbScsGcFitting fitting)
            {
                ThrowIf.Argument.IsNull(fitting, nameof(fitting));
                _fitting = fitting;
            }

            /// <summary>
            /// True only when the fitting type is OTHER.
            /// </summary>
            public bool Visible => _fitting.FittingType == ScsGutterFittingTypeEnum.OTHER;
        }

        public sealed class DbScsGcFittingIsDimensionsVisible : IFilterPropertyProvider
        {
            private readonly IDbScsGcFitting _fitting;

            public DbScsGcFittingIsDimensionsVisible(IDbScsGcFitting fitting)
            {
                ThrowIf.Argument.IsNull(fitting, nameof(fitting));
                _fitting = fitting;
            }

            /// <summary>
            /// Six types show dimensions. COLLAR, OTHER, TRIPLE, CROSS and HORIZONTAL_PASSAGE all
            /// give false.
            /// </summary>
            public bool Visible => new List<ScsGutterFittingTypeEnum>
            {
                ScsGutterFittingTypeEnum.BEND,
                ScsGutterFittingTypeEnum.VERTICAL_BEND_INNER,
                ScsGutterFittingTypeEnum.JOINT,
                ScsGutterFittingTypeEnum.VERTICAL_BEND_OUTER,
                ScsGutterFittingTypeEnum.CORK,
                ScsGutterFittingTypeEnum.VERTICAL_BENT_UNIVERSE
            }.Any(ftype => _fitting.FittingType == ftype);
        }

        /// <summary>
        /// Отображение для выбора прохода по лоткам для элементов лотка - горизонтальный проход.
        /// </summary>
        public sealed class DbScsGcFittingIsGutterPassageTypeVisible : IFilterPropertyProvider
        {
            private readonly IDbScsGcFitting _fitting;

            public DbScsGcFittingIsGutterPassageTypeVisible(IDbScsGcFitting fitting)
            {
                ThrowIf.Argument.IsNull(fitting, nameof(fitting));
                _fitting = fitting;
            }

            /// <summary>
            /// Only HORIZONTAL_PASSAGE. Such a fitting is also visible to the T-branch provider
            /// below, so both related properties appear together.
            /// </summary>
            public bool Visible => _fitting.FittingType == ScsGutterFittingTypeEnum.HORIZONTAL_PASSAGE;
        }

        /// <summary>
        /// Отображение для части лотка с обозначением - тройник.
        /// </summary>
        public sealed class DbScsGcFittingIsTBranchVisible : IFilterPropertyProvider
        {
            private readonly IDbScsGcFitting _fitting;

            public DbScsGcFittingIsTBranchVisible(IDbScsGcFitting fitting)
            {
                ThrowIf.Argument.IsNull(fitting, nameof(fitting));
                _fitting = fitting;
            }

            /// <summary>
            /// TRIPLE plus both passage kinds count as T-branches. CROSS is left to the X-branch
            /// provider.
            /// </summary>
            public bool Visible => new List<ScsGutterFittingTypeEnum>
            {
                ScsGutterFittingTypeEnum.TRIPLE,
                ScsGutterFittingTypeEnum.HORIZONTAL_PASSAGE,
                ScsGutterFittingTypeEnum.VERTICAL_PASSAGE
            }.Any(ftype => _fitting.FittingType == ftype);
        }

        /// <summary>
        /// Отображать виджет выбора типа угла вертикального изгиба
        /// <remarks>Отображается в том случае, если в типе элемента лотка, выбран "Изгиб вертикальный".</remarks>
        /// </summary>
        public sealed class DbScsGcFittingIsVerticalBendTypeVisible : IFilterPropertyProvider
        {
            private readonly IDbScsGcFitting _fitting;

            public DbScsGcFittingIsVerticalBendTypeVisible(IDbScsGcFitting fitting)
            {
                ThrowIf.Argument.IsNull(fitting, nameof(fitting));
                _fitting = fitting;
            }

            /// <summary>
            /// True for the inner and outer vertical bends. VERTICAL_BENT_UNIVERSE is excluded here
            /// and handled by the next provider.
            /// </summary>
            public bool Visible => _fitting.FittingType is ScsGutterFittingTypeEnum.VERTICAL_BEND_INNER or ScsGutterFittingTypeEnum.VERTICAL_BEND_OUTER;
        }

        /// <summary>
        /// Отображать виджет выбора типа угла универсального вертикального изгиба.
        /// <remarks>Отображается в том случае, если в типе элемента лотка, выбран "Вертикальный изгиб универсальный".</remarks>
        /// </summary>
        public sealed class DbScsGcFittingIsVerticalUniversalBendTypeVisible : IFilterPropertyProvider
        {
            private readonly IDbScsGcFitting _fitting;

            public DbScsGcFittingIsVerticalUniversalBendTypeVisible(IDbScsGcFitting fitting)
            {
                ThrowIf.Argument.IsNull(fitting, nameof(fitting));
                _fitting = fitting;
            }

            /// <summary>
            /// Only VERTICAL_BENT_UNIVERSE, the same type whose VerticalUniversalBendType the
            /// custom-angle provider checks.
            /// </summary>
            public bool Visible => _fitting.FittingType == ScsGutterFittingTypeEnum.VERTICAL_BENT_UNIVERSE;
        }

        /// <summary>
        /// Отображение для части лотка с обозначением - крестовина.
        /// </summary>
        public sealed class DbScsGcFittingIsXBranchVisible : IFilterPropertyProvider
        {
            private readonly IDbScsGcFitting _fitting;

            public DbScsGcFittingIsXBranchVisible(IDbScsGcFitting fitting)
            {
                ThrowIf.Argument.IsNull(fitting, nameof(fitting));
                _fitting = fitting;
            }

            /// <summary>
            /// True only for CROSS, the same type the cross parts' fitting filters accept.
            /// </summary>
            public bool Visible => _fitting.FittingType == ScsGutterFittingTypeEnum.CROSS;
        }
    }
}
