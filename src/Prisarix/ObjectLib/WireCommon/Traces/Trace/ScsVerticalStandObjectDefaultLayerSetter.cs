/*
 * Assigns a newly set up ScsVerticalStand to its default layer through the injected
 * IObjectDefaultLayerSetter. It uses the same "ScsTrace" name that the vertical cable object
 * setter uses.
 */
using Prisarix.Acad;
using Prisarix.Acad.Objects;
using Prisarix.Acad.Objects.DefaultDataSetter;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Platform.Localization;
using Prisarix.SCS;
using Prisarix.Utils;

namespace Prisarix.ObjectLib.WireCommon.Traces.Trace
{
    [Component]
    internal sealed class ScsVerticalStandObjectDefaultLayerSetter : IDefaultDataSetterT<ScsVerticalStand>
    {
        private readonly IObjectDefaultLayerSetter _defaultLayerSetter;
        public ScsVerticalStandObjectDefaultLayerSetter(IObjectDefaultLayerSetter defaultLayerSetter)
        {
            // The layer setter is required.
            Guard.ThrowIf.Argument.IsNull(defaultLayerSetter, nameof(defaultLayerSetter));

            _defaultLayerSetter = defaultLayerSetter;
        }
        public void SetupObject(ScsVerticalStand objToSetup)
        {
            // The interpolated string is simply "ScsTrace". The stand therefore shares a layer
            // name with trace objects instead of using its own type name.
            _defaultLayerSetter.SetDefaultLayer(objToSetup,  $"{nameof(ScsTrace)}");
        }
    }
}
