/*
 * Holds visibility filters for canal properties; each one implements IFilterPropertyProvider and
 * works out Visible from a canal, the application information, or both. The values are computed on
 * every read from the injected objects, so they follow later changes to the canal or application.
 * All of these constructors except IsAutomaticCanalCount's in the read-only provider throw on null
 * arguments.
 */
using JetBrains.Annotations;
using Guard;
using Prisarix.Data;
using Prisarix.Kit.Reflection;
using Prisarix.Studio;
using Prisarix.Studio.Utils;
using Prisarix.ObjectLib.WireCommon.Db.DbWireCanals;
using Prisarix.SCS;
using Prisarix.Acad;

namespace Prisarix.ObjectLib.WireCommon.Canals.Canal.PropertyVisible
{
    [UsedImplicitly(ImplicitUseKindFlags.Access, ImplicitUseTargetFlags.WithMembers)]
    public class PropertyVisible
    {
        /// <summary>
        /// Shows a property only when the canal is bound to a database entry.
        /// </summary>
        public sealed class CanalIsBoundToDb : IFilterPropertyProvider
        {
            private readonly IScsCanal _canal;

            public CanalIsBoundToDb (IScsCanal canal)
            {
                ThrowIf.Argument.IsNull(canal, nameof(canal));
                _canal = canal;
            }

            /// <summary>
            /// A null Db and a Db with a null DbName both give false; an empty name still counts as
            /// bound.
            /// </summary>
            public bool Visible => _canal.Db?.DbName != null;
        }

        /// <summary>
        /// Shows a property for Cable and Tube canal types only.
        /// </summary>
        public sealed class CanalTypeCableOrTube : IFilterPropertyProvider
        {
            private readonly ICanalTypeRestrict _canal;

            public CanalTypeCableOrTube (ICanalTypeRestrict canal)
            {
                ThrowIf.Argument.IsNull(canal, nameof(canal));
                _canal = canal;
            }

            public bool Visible => _canal.CanalType == ScsCanalTypeEnum.Cable || _canal.CanalType == ScsCanalTypeEnum.Tube;
        }

        /// <summary>
        /// Needs both conditions: an SCS or OPS application, and a Cable or Tube canal.
        /// </summary>
        public sealed class ScsOrOpsCanalTypeCableOrTube : IFilterPropertyProvider
        {
            private readonly ICanalTypeRestrict _canal;
            private readonly IApplicationInformation _application;

            public ScsOrOpsCanalTypeCableOrTube(ICanalTypeRestrict canal, IApplicationInformation application)
            {
                ThrowIf.Argument.IsNull(canal, nameof(canal));
                ThrowIf.Argument.IsNull(application, nameof(application));

                _canal = canal;
                _application = application;
            }

            /// <summary>
            /// With any other application type the canal type is never checked.
            /// </summary>
            public bool Visible => (_application.ApplicationType == ApplicationTypeEnum.ScsApplication ||
                                _application.ApplicationType == ApplicationTypeEnum.OpsApplication) && (_canal.CanalType == ScsCanalTypeEnum.Cable ||
                                                                           _canal.CanalType == ScsCanalTypeEnum.Tube)
;
        }

        /// <summary>
        /// Narrows ScsOrOpsCanalTypeCableOrTube by also requiring the canal's cable restriction to
        /// be BY_NUMBER.
        /// </summary>
        public sealed class ScsOrOpsCanalTypeCableOrTubeRestrictedByNumber : IFilterPropertyProvider
        {
            private readonly ICanalTypeRestrict _canal;
            private readonly IApplicationInformation _application;


            public ScsOrOpsCanalTypeCableOrTubeRestrictedByNumber(ICanalTypeRestrict canal, IApplicationInformation application)
            {
                ThrowIf.Argument.IsNull(canal, nameof(canal));
                ThrowIf.Argument.IsNull(application, nameof(application));

                _canal = canal;
                _application = application;
            }

            public bool Visible {
                get
                {
                    // All three conditions must hold; for example, an SCS Cable canal with a
                    // different restriction stays hidden.
                    return (_application.ApplicationType == ApplicationTypeEnum.ScsApplication ||
                            _application.ApplicationType == ApplicationTypeEnum.OpsApplication) &&
                           (_canal.CanalType == ScsCanalTypeEnum.Cable
                            || _canal.CanalType == ScsCanalTypeEnum.Tube) &&
                           (_canal.RestrictCablesType == ScsRestrictionCablesInCanalEnum.BY_NUMBER);

                }
            }
        }
        /// <summary>
        /// Visible only for canals whose IsSimpleCanal is false.
        /// </summary>
        public sealed class ItNotSimpleCanal : IFilterPropertyProvider
        {
            private readonly IScsCanal _canal;

            public ItNotSimpleCanal(IScsCanal canal)
            {
                ThrowIf.Argument.IsNull(canal, nameof(canal));
                _canal = canal;
            }

            public bool Visible => !_canal.IsSimpleCanal;
        }

        public sealed class ItCanalHeight : IFilterPropertyProvider
        {
            private readonly IScsCanal _canal;

            public ItCanalHeight(IScsCanal canal)
            {
                Guard.ThrowIf.Argument.IsNull(canal, nameof(canal));
                _canal = canal;
            }

            /// <summary>
            /// True only when the parent object is an AcadTrace or derives from it; a null parent
            /// gives false.
            /// </summary>
            public bool Visible => _canal.ParentObject is AcadTrace;
        }

        /// <summary>
        /// Visible only when the running application type is Electrica.
        /// </summary>
        public sealed class AppTypeIsElectrica : IFilterPropertyProvider
        {
            private readonly IApplicationInformation _applicationInformation;

            public AppTypeIsElectrica(IApplicationInformation applicationInformation)
            {
                ThrowIf.Argument.IsNull(applicationInformation, nameof(applicationInformation));
                _applicationInformation = applicationInformation;
            }

            public bool Visible
            {
                get => _applicationInformation.ApplicationType == ApplicationTypeEnum.Electrica;
            }
        }
    }
}
