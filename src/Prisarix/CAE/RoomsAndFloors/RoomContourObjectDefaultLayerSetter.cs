/*
 * Gives each set-up room contour its default layers: the object itself goes on the "RoomContour"
 * layer, and its text goes on a "RoomContour_CTEXT" layer created in the object's paper. The layer
 * service is injected through the constructor and must not be null.
 */
namespace Prisarix.CAE.RoomsAndFloors
{
    using Guard;
    using Prisarix.Utils;
    using Prisarix.Acad.Objects.DefaultDataSetter;
    using Prisarix.Acad;
    using Prisarix.CAE.Localization;

    [Component]
    internal sealed class RoomContourObjectDefaultLayerSetter : IDefaultDataSetterT<RoomContour>
    {
        private readonly IObjectDefaultLayerSetter _defaultLayerSetter;

        public RoomContourObjectDefaultLayerSetter(IObjectDefaultLayerSetter defaultLayerSetter)
        {
            ThrowIf.Argument.IsNull(defaultLayerSetter, nameof(defaultLayerSetter));

            _defaultLayerSetter = defaultLayerSetter;
        }

        public void SetupObject(RoomContour objToSetup)
        {
            _defaultLayerSetter.SetDefaultLayer(objToSetup, "RoomContour");

            // When CreateLayer returns null, TextLayerName keeps its previous value.
            var textLayer = _defaultLayerSetter.CreateLayer(objToSetup.AcId.paperId, "RoomContour_CTEXT");
            if (textLayer != null)
            {
                objToSetup.TextLayerName = textLayer.LayerName;
            }
        }
    }
}
