namespace Prisarix.Heating.Nets.Calc.Extensions;

/// <summary> Описывает расширение запорно-регулирующей арматуры. </summary>
public interface IHeatingRegulationFixtureModelExtension : IExtensionVisibilityProvider
{
    /// <summary>
    /// Возвращает и задает признак наличия регулятора давления в базе данных.
    /// </summary>
    bool HasDbPressureRegulation { get; set; }

    /// <summary>
    /// Является ли арматура запорно-регулирующей.
    /// </summary>
    bool RegulationFixture { get; set; }

    /// <summary>  Определяет, включено ли автоматическое выбор арматуры. </summary>
    bool AutoSelect { get; set; }
}
