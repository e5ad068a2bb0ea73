/*
 * Provides visibility rules for fitting properties, one class per fitting type. Each class wraps a
 * fitting given at construction and reports Visible when that fitting's FittingType equals its own
 * type: ANGLE, CROSS, TRIPLE or OTHER. The outer class only groups these nested providers and
 * holds no state.
 */
using Prisarix.Kit.Reflection;
using System.Diagnostics.CodeAnalysis;


namespace Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.TubeCanal.DbFittings.PropertyVisible
{
    /// <summary>
    /// Container for the nested providers; they are built directly with a fitting and need no
    /// instance of this class.
    /// </summary>
    public class PropertyVisible
    {
        public PropertyVisible() { }
        /// <summary>
        /// Видимость для угольника
        /// </summary>
        public sealed class DbScsTubeFittingTypeIsAngle : IFilterPropertyProvider
        {
            public DbScsTubeFittingTypeIsAngle
                ([NotNull] IDbScsTubeFitting fitting)
            {
                // Null is rejected when the provider is built, so Visible can read the fitting
                // later without a check.
                Guard.ThrowIf.Argument.IsNull(fitting, nameof(fitting));
              _fitting = fitting;
            }

            private readonly IDbScsTubeFitting _fitting;

            /// <summary>
            /// Видимость
            /// </summary>
            public bool Visible
            {
                get
                {
                    // The type is read on each access rather than stored at construction, so
                    // Visible follows later changes to the fitting's type.
                    return _fitting.FittingType == ScsTubeFittingTypeEnum.ANGLE;
                }
            }
        }


        /// <summary>
        /// Видимость для крестовины
        /// </summary>
        public sealed class DbScsTubeFittingTypeIsCross : IFilterPropertyProvider
        {
            public DbScsTubeFittingTypeIsCross
                ([NotNull] IDbScsTubeFitting fitting)
            {
                // Same null guard as the angle provider, with the same effect on Visible.
                Guard.ThrowIf.Argument.IsNull(fitting, nameof(fitting));
                _fitting = fitting;
            }

            private readonly IDbScsTubeFitting _fitting;

            /// <summary>
            /// Видимость
            /// </summary>
            public bool Visible
            {
                get
                {
                    // True only for CROSS; an angle, tee or other fitting gives false.
                    return _fitting.FittingType == ScsTubeFittingTypeEnum.CROSS;
                }
            }
        }

        /// <summary>
        /// Видимость для Тройника
        /// </summary>
        public sealed class DbScsTubeFittingTypeIsTriple : IFilterPropertyProvider
        {
            public DbScsTubeFittingTypeIsTriple
                ([NotNull] IDbScsTubeFitting fitting)
            {
                Guard.ThrowIf.Argument.IsNull(fitting, nameof(fitting));
                _fitting = fitting;
            }

            private readonly IDbScsTubeFitting _fitting;

            /// <summary>
            /// Видимость
            /// </summary>
            public bool Visible
            {
                get
                {
                    // True only for TRIPLE, with the type again read on each access.
                    return _fitting.FittingType == ScsTubeFittingTypeEnum.TRIPLE;
                }
            }
        }

        /// <summary>
        /// Видимость для переходника(серии, отличной от нашей)
        /// </summary>
        public sealed class DbScsTubeFittingTypeIsOther : IFilterPropertyProvider
        {
            public DbScsTubeFittingTypeIsOther
                ([NotNull] IDbScsTubeFitting fitting)
            {
                Guard.ThrowIf.Argument.IsNull(fitting, nameof(fitting));
                _fitting = fitting;
            }

            private readonly IDbScsTubeFitting _fitting;

            /// <summary>
            /// Видимость
            /// </summary>
            public bool Visible
            {
                get
                {
                    // Only OTHER yields true; ANGLE, CROSS and TRIPLE fittings make this provider
                    // report false.
                    return _fitting.FittingType == ScsTubeFittingTypeEnum.OTHER;
                }
            }
        }
    }
}
