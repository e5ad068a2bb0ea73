namespace Prisarix.Electrica.GUI;

/// <summary>
/// Возможные варианты работы с формой тех заданий на расчет РТМ
/// </summary>
internal enum TechnicalTaskFormResult
{
    /// <summary>
    /// Values are set explicitly so that code storing them as numbers keeps the same meaning if the
    /// members are reordered.
    /// </summary>
    Select = 0,
    Cancel = 1,
    ShowObjects = 2,
    SetOnPlan = 3,

    // Members the callers name beyond the ones above.
    Ok = 4
}
