using JetBrains.Annotations;
using Prisarix.CAE.Module;

namespace Prisarix.SCS;

/// <summary>
/// Стили текста для Scs
/// </summary>
[PublicAPI]
public class ScsTextStyles : CwTextStyles
{
    /// <summary>
    /// Style names are static keys and need no instance state.
    /// </summary>
    public ScsTextStyles()
    {
    }
    
    /// <summary>
    /// Текст в расчетных листах
    /// </summary>
    public static string CALC_CONT_STYLE { get; } = "CALC_CONT_STYLE";

    /// <summary>
    /// Стиль заголовка таблицы в расчетных листах
    /// </summary>
    public static string CALC_HEAD_STYLE { get; } = "CALC_HEAD_STYLE";


    /// <summary>
    /// Текст в ведомостях кабелей
    /// </summary>
    public static string CABEL_DICT_CONT_STYLE { get; } = "CABEL_DICT_CONT_STYLE";


    /// <summary>
    /// Стиль заголовка таблицы в ведомостях кабелей
    /// </summary>
    public static string CABEL_DICT_HEAD_STYLE { get; } = "CABEL_DICT_HEAD_STYLE";
}
