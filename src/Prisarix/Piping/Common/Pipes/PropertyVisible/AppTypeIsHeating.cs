/*
 * Shows a property only when the running application reports the Heating application type.
 */
using Prisarix.Kit.Reflection;
using Prisarix.Studio;
using Prisarix.Studio.Utils;
using Prisarix.Utils;

namespace Prisarix.Piping.Common.Pipes.PropertyVisible
{
    public partial class PropertyVisible
    {
        public sealed class AppTypeIsHeating : IFilterPropertyProvider
        {
            private readonly IApplicationInformation _applicationInformation;

            public AppTypeIsHeating(IApplicationInformation applicationInformation)
            {
                Guard.ThrowIf.Argument.IsNull(applicationInformation, nameof(applicationInformation));
                _applicationInformation = applicationInformation;
            }

            /// <summary>
            /// Evaluated on each access, so the result follows ApplicationType at that moment;
            /// every other type hides the property.
            /// </summary>
            public bool Visible => _applicationInformation.ApplicationType == ApplicationTypeEnum.Heating;
        }
    }
}
