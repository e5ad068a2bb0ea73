using Prisarix.CAE.DotFields;
using Prisarix.Common.Guard;
using Prisarix.Utils;

namespace Prisarix.OPS.Impl.SoundField
{
    /// <summary>
    /// Реализация сервиса для отрисовки сетки
    /// </summary>
    [Component]
    public class SoundGridFieldService : Interfaces.SoundMap.ISoundGridFieldService
    {
        private readonly IDrawGridFieldService _drawGridFieldService;
        private readonly IOpsSoundDotFieldLayerSetter _layerSetter;

        /// <summary>
        /// Создает объект <see cref="SoundGridFieldService"/>
        /// </summary>
        /// <param name="drawGridFieldService">Реализация <see cref="IDrawGridFieldService"/></param>
        /// <param name="layerSetter">Устанавливает слой</param>
        /// <exception cref="System.ArgumentNullException">
        /// Один из параметров равен null
        /// </exception>
        public SoundGridFieldService(
            IDrawGridFieldService drawGridFieldService,
            IOpsSoundDotFieldLayerSetter layerSetter)
        {
            ThrowIf.Argument.IsNull(drawGridFieldService, "drawGridFieldService");
            ThrowIf.Argument.IsNull(layerSetter, "layerSetter");
            _drawGridFieldService = drawGridFieldService;
            _layerSetter = layerSetter;
        }

        /// <summary>
        /// Отрисовать сетку с помощью показателей точек-полей
        /// </summary>
        /// <param name="dotFieldInstallData">Параметры, необходимые для отрисовки гирда из полей</param>
        /// <param name="frequency">Частота звука</param>
        /// <exception cref="System.ArgumentNullException">Если параметры равны null</exception>
        public void DrawGrid(IDotFieldInstallData dotFieldInstallData, Enums.SoundFrequency frequency)
        {
            ThrowIf.Argument.IsNull(dotFieldInstallData, "dotFieldInstallData");
            
            // The callback runs for each created dot field. It sets the frequency before the layer
            // because the layer is chosen from the frequency.
            _drawGridFieldService.DrawGrid<OpsSoundDotField>(dotFieldInstallData, (field) =>
            {
                field.Frequency = frequency;
                // If no layer is configured, the field stays on its default layer but keeps its
                // frequency.
                _layerSetter.SetFrequencyLayer(field);
            });
        }

        /// <summary>
        /// Удаляет сетку 
        /// </summary>
        /// <exception cref="System.ArgumentNullException">
        /// Один из параметров <paramref name="contour"/> равен null
        /// </exception> 
        public void DeleteGrid(Acad.Ifaces.Contours.IAreaContour contour)
        {
            ThrowIf.Argument.IsNull(contour, "contour");
            // This removes every sound dot field inside the contour, whatever its frequency.
            _drawGridFieldService.RemoveDotFieldsFromArea<OpsSoundDotField>(contour);
        }
    }
}
