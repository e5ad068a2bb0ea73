using System.Windows.Controls;
using Prisarix.ObjectLib.ESN.LumRoomData;

namespace Prisarix.Electrica.Calc.LightCalcPM;

/// <summary>
/// Элемент интерфейса для отображения гистограммы
/// </summary>
public sealed partial class Histogram
{
    /// <summary>
    /// Инициализировать новый экземпляр
    /// </summary>
    public Histogram()
    {
        // The view model is assigned before InitializeComponent, so the Image binding finds its
        // context the first time it resolves.
        DataContext = new HistogramViewModel();
        InitializeComponent();
    }

    /// <summary>
    /// Установить данные для построения
    /// </summary>
    /// <param name="data">Исходные данные расчёта</param>
    /// <param name="legendColorService">Сервис управления цветовой легендой</param>
    public void SetData(LpmInputData data, ILegendColorService legendColorService)
    {
        ((HistogramViewModel)DataContext).SetData(data, legendColorService);
    }

    /// <summary>
    /// Обновить гистограмму
    /// </summary>
    public void Update()
    {
        ((HistogramViewModel)DataContext).Update();
    }
}
