/*
 * Read-only state providers for IReadOnlyPropertyProvider, each wrapping one source that it
 * re-reads on every query. One passes through the fixture's own IsResistenceFactorReadonly flag.
 * The other makes a property read-only whenever the application type is Heating.
 */
using Prisarix.Kit.Reflection;
using Prisarix.Studio;
using Prisarix.Studio.Utils;

namespace Prisarix.Piping.Common.Equipment.PropertyReadOnly
{
    public class PropertyReadOnly
    {
        public sealed class FixtureIsResistenceFactorReadonly : IReadOnlyPropertyProvider
        {
            private readonly ITbFixture _fixture;

            public FixtureIsResistenceFactorReadonly(ITbFixture fixture)
            {
                _fixture = fixture;
            }

            public bool ReadOnly
            {
                get { return _fixture.IsResistenceFactorReadonly; }
            }
        }

        public sealed class IsAppTypeHeating : IReadOnlyPropertyProvider
        {
            private readonly IApplicationInformation _appInformation;

            public IsAppTypeHeating(IApplicationInformation appInformation)
            {
                _appInformation = appInformation;
            }

            /// <summary>
            /// Evaluated on each read, so every application type other than Heating leaves the
            /// property editable.
            /// </summary>
            public bool ReadOnly => _appInformation.ApplicationType == ApplicationTypeEnum.Heating;
        }
    }
}
