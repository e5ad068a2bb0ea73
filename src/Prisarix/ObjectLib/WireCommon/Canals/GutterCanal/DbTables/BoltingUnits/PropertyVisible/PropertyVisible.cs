/*
 * Supplies visibility predicates for the properties of a gutter bolting record. Each nested class
 * takes an IDbScsGutterBolting in its constructor, rejects null through the guard and keeps the
 * reference. Its Visible answer comes from the record's current bolting type or height flag.
 * Visible is recomputed on every read, so a filter holding one of these sees changes made to the
 * record after construction. The type sets overlap, so one bolting type can make several
 * properties visible at once; for example, CONSOLE passes the console, length and maximum loading
 * checks.
 */
namespace Prisarix.ObjectLib.WireCommon.Canals.GutterCanal.DbTables.BoltingUnits.PropertyVisible
{
    using Prisarix.Kit.Reflection;
    using Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.TrayCanal.DbBoltingUnits;
    using System.Collections.Generic;
    using System.Linq;

    /// <summary>
    /// Acts only as a container for the providers and holds no state of its own.
    /// </summary>
    public class PropertyVisible
    {
        /// <summary>
        /// Visible is true only when the bolting type equals PROFILE. The three sibling classes
        /// below repeat this single-value pattern for CONSOLE, OTHER and POST.
        /// </summary>
        public sealed class IsCanalBoltingTypeProfile : IFilterPropertyProvider
        {
            private readonly IDbScsGutterBolting _bolting;

            public IsCanalBoltingTypeProfile(IDbScsGutterBolting bolting)
            {
                // A null bolting fails here, when the provider is built, instead of later when
                // Visible is first read.
                Guard.ThrowIf.Argument.IsNull(bolting, nameof(bolting));
                _bolting = bolting;
            }

            /// <inheritdoc/>
            public bool Visible => _bolting.СanalBoltingType == ScsGutterBoltingTypeEnum.PROFILE;
        }

        public sealed class IsCanalBoltingTypeConsole : IFilterPropertyProvider
        {
            private readonly IDbScsGutterBolting _bolting;

            public IsCanalBoltingTypeConsole(IDbScsGutterBolting bolting)
            {
                Guard.ThrowIf.Argument.IsNull(bolting, nameof(bolting));
                _bolting = bolting;
            }

            /// <inheritdoc/>
            public bool Visible => _bolting.СanalBoltingType == ScsGutterBoltingTypeEnum.CONSOLE;
        }

        public sealed class IsCanalBoltingTypeOther : IFilterPropertyProvider
        {
            private readonly IDbScsGutterBolting _bolting;

            public IsCanalBoltingTypeOther(IDbScsGutterBolting bolting)
            {
                Guard.ThrowIf.Argument.IsNull(bolting, nameof(bolting));
                _bolting = bolting;
            }

            /// <inheritdoc/>
            public bool Visible => _bolting.СanalBoltingType == ScsGutterBoltingTypeEnum.OTHER;
        }

        public sealed class IsCanalBoltingTypePost : IFilterPropertyProvider
        {
            private readonly IDbScsGutterBolting _bolting;

            public IsCanalBoltingTypePost(IDbScsGutterBolting bolting)
            {
                Guard.ThrowIf.Argument.IsNull(bolting, nameof(bolting));
                _bolting = bolting;
            }

            /// <inheritdoc/>
            public bool Visible => _bolting.СanalBoltingType == ScsGutterBoltingTypeEnum.POST;
        }

        /// <summary>
        /// Unlike the other checks, this one mirrors the record's IsHeight flag directly, so height
        /// visibility does not depend on the bolting type at all.
        /// </summary>
        public sealed class IsDbScsGutterBoltingHeightVisible : IFilterPropertyProvider
        {
            private readonly IDbScsGutterBolting _bolting;

            public IsDbScsGutterBoltingHeightVisible(IDbScsGutterBolting bolting)
            {
                Guard.ThrowIf.Argument.IsNull(bolting, nameof(bolting));
                _bolting = bolting;
            }

            /// <inheritdoc/>
            public bool Visible => _bolting.IsHeight;
        }

        /// <summary>
        /// True for CROSSBAR, CONSOLE or CRAMP. A new list is built on each read and scanned with
        /// Any. A POST bolting therefore shows no length but, through the next class, still shows
        /// maximum loading.
        /// </summary>
        public sealed class DbScsGutterBoltingIsLengthVisible : IFilterPropertyProvider
        {
            private readonly IDbScsGutterBolting _bolting;

            public DbScsGutterBoltingIsLengthVisible(IDbScsGutterBolting bolting)
            {
                Guard.ThrowIf.Argument.IsNull(bolting, nameof(bolting));
                _bolting = bolting;
            }

            /// <inheritdoc/>
            public bool Visible =>
            new List<ScsGutterBoltingTypeEnum> { ScsGutterBoltingTypeEnum.CROSSBAR,
            ScsGutterBoltingTypeEnum.CONSOLE,
            ScsGutterBoltingTypeEnum.CRAMP }.Any(v => _bolting.СanalBoltingType == v);
        }

        /// <summary>
        /// Takes the length set and adds POST. Every type that shows length also shows maximum
        /// loading, but POST shows maximum loading without length.
        /// </summary>
        public sealed class IsDbScsGutterBoltingMaxLoadingVisible : IFilterPropertyProvider
        {
            private readonly IDbScsGutterBolting _bolting;

            public IsDbScsGutterBoltingMaxLoadingVisible(IDbScsGutterBolting bolting)
            {
                Guard.ThrowIf.Argument.IsNull(bolting, nameof(bolting));
                _bolting = bolting;
            }

            /// <inheritdoc/>
            public bool Visible =>
            new List<ScsGutterBoltingTypeEnum> { ScsGutterBoltingTypeEnum.POST,
                                                 ScsGutterBoltingTypeEnum.CROSSBAR,
                                                 ScsGutterBoltingTypeEnum.CONSOLE,
                                                 ScsGutterBoltingTypeEnum.CRAMP }.Any(v => _bolting.СanalBoltingType == v);
        }
    }
}
