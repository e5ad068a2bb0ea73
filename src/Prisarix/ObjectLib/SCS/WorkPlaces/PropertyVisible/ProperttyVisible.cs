/*
 * Hides a property in the grid while workplace auto-placement is in multiple rooms mode. The
 * provider reads the settings it is given on each query.
 */
using JetBrains.Annotations;
using Prisarix.Kit.Reflection;
using Prisarix.ObjectLib.Core.Canals.CableCanalService;


namespace Prisarix.ObjectLib.SCS.WorkPlaces.PropertyVisible
{
    public class ProperttyVisible
    {
        [UsedImplicitly(ImplicitUseTargetFlags.WithMembers)]
        public sealed class MultipleRoomsModeIsFalse : IFilterPropertyProvider
        {
            private readonly IAutoPlaceWpSettings _settings;

            public MultipleRoomsModeIsFalse(IAutoPlaceWpSettings settings)
            {
                Guard.ThrowIf.Argument.IsNull(settings, nameof(settings));

                _settings = settings;
            }

            /// <summary>
            /// True only when MultipleRoomsMode is false.
            /// </summary>
            public bool Visible => !_settings.MultipleRoomsMode;
        }
    }
}
