namespace Prisarix.Acad;

/// <summary>
/// Информация о защите.
/// </summary>
public interface ICadProtectionInformation
{
    /// <summary>
    /// Название модуля защиты.
    /// </summary>
    /// <returns>Название модуля защиты.</returns>
    string GetFeatureName();

    /// <summary>
    /// Версия Cad-системы.
    /// </summary>
    /// <returns>Версия в виде '23.00 - 8.0'.</returns>
    string GetVersionName();

    /// <summary>
    /// Кол-во вызовов подсистемы защиты.
    /// </summary>
    /// <returns>Вызовы подсистемы.</returns>
    int GetProtectionCallCount();

    /// <summary>
    /// Имя иконки при закупке компонента защиты.
    /// </summary>
    /// <returns>Имя иконки.</returns>
    string GetFeatureIconName();
}
