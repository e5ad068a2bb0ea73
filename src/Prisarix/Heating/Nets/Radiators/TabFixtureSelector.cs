using Prisarix.Kit.Editors;

namespace Prisarix.Heating.Nets.Radiators;

/// <summary>
/// Производит Выбор Сущности применимо к <see cref="HtRadiatorFixtures" />
/// </summary>
public class TabFixtureSelector : ISelectObjectEditorSelector
{
    /// <summary>
    /// Bypass that supplies the tap fixture choice; not null-checked here.
    /// </summary>
    private readonly Bypass _bypass;

    public TabFixtureSelector(Bypass bypass)
    {
        _bypass = bypass;
    }

    /// <summary>
    /// Delegates the choice to the bypass and returns whatever it yields.
    /// </summary>
    public object Select()
    {
        return _bypass.SelectTapFixtureDb();
    }
}
