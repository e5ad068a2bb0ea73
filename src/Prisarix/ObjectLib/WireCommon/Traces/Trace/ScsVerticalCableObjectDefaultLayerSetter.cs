/*
 * Prepares a layer for any IScsVerticalCableObject when it is set up, using the injected
 * IObjectDefaultLayerSetter. It calls CreateLayer with the object's paperId and the name
 * "ScsTrace", instead of calling SetDefaultLayer on the object.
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
    internal sealed class ScsVerticalCableObjectDefaultLayerSetter : IDefaultDataSetterT<IScsVerticalCableObject>
    {
        private readonly IObjectDefaultLayerSetter _defaultLayerSetter;
        public ScsVerticalCableObjectDefaultLayerSetter(IObjectDefaultLayerSetter defaultLayerSetter)
        {
            // The layer setter is required.
            Guard.ThrowIf.Argument.IsNull(defaultLayerSetter, nameof(defaultLayerSetter));

            _defaultLayerSetter = defaultLayerSetter;
        }
        public void SetupObject(IScsVerticalCableObject objToSetup)
        {
            // Only the paper id is passed, not the object, so the layer is created in the object's
            // paper space under the ScsTrace name.
            _defaultLayerSetter.CreateLayer(objToSetup.AcId.paperId, nameof(ScsTrace));
        }
    }
}
