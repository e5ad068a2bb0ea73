namespace Prisarix.Electrica.RtmBase;

/// <summary>
/// База РТМ (удельных нагрузок): выбор записи пользователем и признаки, какие её коэффициенты
/// применять.
/// </summary>
public interface IElRtmBaseService
{
    /// <summary>
    /// Запись, выбранная в последнем показе базы
    /// </summary>
    RtmRecordGx SelectedRtm { get; }

    /// <summary>
    /// Применять коэффициент использования выбранной записи
    /// </summary>
    bool UseKi { get; }

    /// <summary>
    /// Применять коэффициент мощности выбранной записи
    /// </summary>
    bool UseCosPhi { get; }

    /// <summary>
    /// Загружает базу
    /// </summary>
    void Initialize();

    /// <summary>
    /// Показывает базу для выбора записи
    /// </summary>
    void ShowGxBases();
}
