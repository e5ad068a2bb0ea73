using Guard;
using Prisarix.Acad.Objects.DefaultDataSetter;

namespace Prisarix.Piping.Common.Base {
    /// <summary>
    /// Данный компонент устанавливает значения слоя контура перекрытия и слоя его выноски по умолчанию для объектов,
    /// которые не были созданы с помощью мастера создания контура перекрытия
    /// </summary>
    [Prisarix.Utils.Component]
    internal sealed class TbFloorContourDefaultLayerSetter : IDefaultDataSetterT<TbFloorContour> {
        /// <summary>
        /// The layer setter is required and checked for null at construction.
        /// </summary>
        public TbFloorContourDefaultLayerSetter(IObjectDefaultLayerSetter defaultLayerSetter) {
            ThrowIf.Argument.IsNull(defaultLayerSetter, nameof(defaultLayerSetter));
            _defaultLayerSetter = defaultLayerSetter;
        }

        /// <summary>
        /// Applied to floor contours that the creation wizard did not set up.
        /// </summary>
        public void SetupObject(TbFloorContour objToSetup) {
            _defaultLayerSetter.SetDefaultLayer(objToSetup, nameof(TbFloorContour));
            // The note is switched off as a circle note.
            objToSetup.IsCircleNote = false;
            // This runs after the default layer is applied, so the note text ends up on that same
            // layer.
            objToSetup.TextLayerName = objToSetup.LayerName;
        }

        private readonly IObjectDefaultLayerSetter _defaultLayerSetter;
    }
}
