namespace Prisarix.Data.Forms;

using WPF;

/// <summary>
/// Интерфейс менеджера для компонентов регистрации данных
/// </summary>
public interface IDbPropertyCustomControlManager
{
    /// <summary>
    /// Определяет необходимость показываать контрол регистрации данных для данного типа данных
    /// </summary>
    /// <param name="obj">Тип данных</param>
    /// <returns>Контрол регистрации данных</returns>
    IDbPropertyCustomControl GetCustomControl( object obj );
}
