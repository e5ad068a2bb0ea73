/*
 * Holds property description builders for video surveillance devices; the nested builder fills a
 * localized focal distance template with a camera's minimum and maximum focal distances.
 */
using System.ComponentModel;
using Prisarix.Extensions;
using Prisarix.Kit.Reflection;
using Prisarix.OPS.Interfaces.OpsDeviceShells.VideoSurveillance;
using Prisarix.OPS.Localization;
using Prisarix.Platform.Localization;

namespace Prisarix.OPS.Impl.Devices.VideoSurveillance.PropertyBuilder
{
    public class PropertyBuilder
    {
        #region ====================  FocalDistanceDescription  ===================
        public class FocalDistanceDescription : IDescriptionPropertyBuilder
        {
            private readonly IOpsSecurityCamera _camera;

            public FocalDistanceDescription(IOpsSecurityCamera camera)
            {
                _camera = camera;
            }

            /// <summary>
            /// Built on every read from the camera's current values, with the minimum as argument 0
            /// and the maximum as argument 1 of the template.
            /// </summary>
            public string Description => string.Format(ObjectLibOpsLocalizationDictionary.FocalDistanceDescription.GetLocalizedString(),
                _camera.DbMinFocalDistance.ToInvariantString(), _camera.DbMaxFocalDistance.ToInvariantString());
        }
        #endregion ========================================
    }
}
