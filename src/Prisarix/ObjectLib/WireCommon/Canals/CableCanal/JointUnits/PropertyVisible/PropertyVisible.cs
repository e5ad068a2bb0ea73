/*
 * Holds visibility filters for cable fitting (accessory) properties. Each nested class wraps one
 * IDbScsCableFitting and decides Visible from its FittingType alone. The three filters split the
 * types into groups: the angles, cork and joint; the single OTHER type; and the single TRIPLE
 * type. A type outside these groups is shown by none of the filters. Visible is evaluated on every
 * read, so a change to FittingType takes effect without rebuilding the filter.
 */
using Prisarix.Kit.Reflection;
using Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.CableCanal.DbJointUnits;

namespace Prisarix.ObjectLib.WireCommon.Canals.CableCanal.JointUnits.PropertyVisible
{
    /// <summary>
    /// Описывается набор свойств видимости для Аксессуаров
    /// </summary>
    public class PropertyVisible
    {
        public PropertyVisible()
        {
        }

        /// <summary>
        /// Тип аксессуара угол, заглушка или соединитель
        /// </summary>
        public sealed class FittingTypeIsAngleOrCorkOrJoint : IFilterPropertyProvider
        {
            private readonly IDbScsCableFitting _fitting;

            /// <summary>
            /// Метод конструктор.
            /// </summary>
            public FittingTypeIsAngleOrCorkOrJoint(IDbScsCableFitting fitting)
            {
                // The null guard runs before the field is set, so Visible reads
                // _fitting.FittingType without a check of its own.
                Guard.ThrowIf.Argument.IsNull(fitting, nameof(fitting));
                _fitting = fitting;
            }

            public bool Visible
            {
                get
                {
                    // The five listed types fall through to a single true. Every other value,
                    // including OTHER and TRIPLE, reaches default and hides the property.
                    switch (_fitting.FittingType)
                    {
                        case ScsCableFittingTypeEnum.INSIDE_ANGLE:
                        case ScsCableFittingTypeEnum.OUTSIDE_ANGLE:
                        case ScsCableFittingTypeEnum.PLAIN_ANGLE:
                        case ScsCableFittingTypeEnum.CORK:
                        case ScsCableFittingTypeEnum.JOINT:
                            return true;
                        default:
                            return false;
                    }
                }
            }
        }

        /// <summary>
        /// Тип аксессуара прочий 
        /// </summary>
        public sealed class FittingTypeIsOther : IFilterPropertyProvider
        {
            private readonly IDbScsCableFitting _fitting;

            /// <summary>
            /// Метод конструктор.
            /// </summary>
            public FittingTypeIsOther(IDbScsCableFitting fitting)
            {
                Guard.ThrowIf.Argument.IsNull(fitting, nameof(fitting));
                _fitting = fitting;
            }

            public bool Visible
            {
                get
                {
                    // This is an exact match only, so a fitting of type TRIPLE or any angle type
                    // returns false here.
                    return _fitting.FittingType == ScsCableFittingTypeEnum.OTHER;
                } 
            }
        }

        /// <summary>
        /// Тип аксессуара тройник 
        /// </summary>
        public sealed class FittingTypeIsTriple : IFilterPropertyProvider
        {
            private readonly IDbScsCableFitting _fitting;

            /// <summary>
            /// Метод конструктор.
            /// </summary>
            public FittingTypeIsTriple(IDbScsCableFitting fitting)
            {
                Guard.ThrowIf.Argument.IsNull(fitting, nameof(fitting));
                _fitting = fitting;
            }

            public bool Visible
            {
                get
                {
                    // True only for TRIPLE, so this group never overlaps the other two filters.
                    return _fitting.FittingType == ScsCableFittingTypeEnum.TRIPLE;
                }
            }
        }

    }
}
