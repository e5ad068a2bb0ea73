/*
 * Prepares a newly created lighting area contour. The injected layer setter applies the
 * "LightingAreaContour" default layer, the circle note is switched off, and the inscription text
 * is put on the contour's layer.
 */
using Prisarix.Acad;
using Prisarix.Acad.Objects;
using Prisarix.Acad.Objects.DefaultDataSetter;
using Prisarix.Common.Guard;
using Prisarix.Utils;

namespace Prisarix.ObjectLib.ESN.LumRoomData
{
    [Component]
    internal sealed class LightingAreaContourDefaultLayerSetter : IDefaultDataSetterT<LightingAreaContour>
    {
        private readonly IObjectDefaultLayerSetter _defaultLayerSetter;
        public LightingAreaContourDefaultLayerSetter(IObjectDefaultLayerSetter defaultLayerSetter)
        {
            Guard.ThrowIf.Argument.IsNull(defaultLayerSetter, nameof(defaultLayerSetter));
            _defaultLayerSetter = defaultLayerSetter;
        }

        public void SetupObject(LightingAreaContour objToSetup)
        {
            _defaultLayerSetter.SetDefaultLayer(objToSetup, "LightingAreaContour");
            objToSetup.IsCircleNote = false;
            // LayerName is read after SetDefaultLayer has run, so the text follows whatever layer
            // that call leaves.
            objToSetup.TextLayerName = objToSetup.LayerName;
        }
    }
}
