using Prisarix.CAE.Model.TableService;
using Prisarix.CAE.Project;
using Prisarix.RTM;

namespace Prisarix.SP130;

/// <summary>
/// Gives typed access to every code table, plus an editor and persistence for user changes.
/// </summary>
public interface ITableService
{
    /// <summary>
    ///     Возвращает ссылку на требуемую таблицу
    /// </summary>
    /// <param name="tableId"></param>
    /// <returns></returns>
    ICaeColumnInfoTable GetTable(SpTableEnum tableId);

    #region Общие данные французский балкон не выбран

    /// <summary>
    /// Each typed property below has a matching SpTableEnum member that GetTable can take.
    /// </summary>
    T6_1_1 T6_1_1 { get; }

    T6_1_2 T6_1_2 { get; }

    T6_2 T6_2 { get; }

    #endregion

    #region Коэффициенты электрических нагрузок ВРУ жилого здания, общественного здания

    T6_3 T6_3 { get; }


    T6_1_3 T6_1_3 { get; }
    T6_1_4 T6_1_4 { get; }

    T7_1a_1 T7_1a_1 { get; }
    T7_1a_2 T7_1a_2 { get; }

    /// <summary>
    /// Load coefficient for 2nd table, 1st chapter, 1st sub-chapter
    /// </summary>
    T7_1a_1_1 T7_1a_1_1 { get; }

    /// <summary>
    /// Load coefficient for 2nd table, 1st chapter, 2nd sub-chapter
    /// </summary>
    T7_1a_1_2 T7_1a_1_2 { get; }
    #endregion

    #region Вводы в жилые здания

    T6_4_1 T6_4_1 { get; }
    T6_4_2 T6_4_2 { get; }

    #endregion

    #region Вводы в общественные здания

    T6_5_1 T6_5_1 { get; }
    T6_5_2 T6_5_2 { get; }
    T6_5_3 T6_5_3 { get; }
    T6_5_4 T6_5_4 { get; }
    T6_5_5 T6_5_5 { get; }
    T6_5_6 T6_5_6 { get; }
    T6_5_7 T6_5_7 { get; }

    #endregion

    #region Вводы в общежитийя коридонного типа

    T6_6_1 T6_6_1 { get; }
    T6_6_2 T6_6_2 { get; }

    #endregion

    #region Вводы в предприятия общественного питания

    T6_8 T6_8 { get; }

    #endregion

    #region Вводы в торговые предприятия

    public T6_9_1 T6_9_1 { get; }
    public T6_9_2 T6_9_2 { get; }
    public T6_9_3 T6_9_3 { get; }
    public T6_9_4 T6_9_4 { get; }
    public T6_9_5 T6_9_5 { get; }

    #endregion

    #region Вводы в промышленные предприятия

    /// <summary>
    /// Industrial entries use the P prefix, matching the SP_P members of SpTableEnum.
    /// </summary>
    P6_3 P6_3 { get; }
    P6_4 P6_4 { get; }
    P6_5 P6_5 { get; }

    #endregion

    #region Питающие линии ВРУ в польз-ое здание

    /// <summary>
    /// Numbers 10 and below are absent from this group.
    /// </summary>
    T6_7_8  T6_7_8    { get; }
    T6_7_9  T6_7_9    { get; }
    T6_7_11 T6_7_11   { get; }
    T6_7_12 T6_7_12   { get; }
    T6_7_13 T6_7_13   { get; }
    T6_7_14 T6_7_14   { get; }
    T6_7_15 T6_7_15   { get; }
    T6_7_16 T6_7_16   { get; }
    T6_7_17 T6_7_17   { get; }

    #endregion

    #region Потребители по расчетным уз-м сети 0.4 0.38 кВ

    T6_10_1 T6_10_1 { get; }
    T6_10_2 T6_10_2 { get; }

    #endregion

    #region Коэффициент приведения нагрузок ВРУ-0.38 кВ к шинам 0.38/10(6) кВ ТП-ГПП

    T6_11_1 T6_11_1 { get; }
    
    /// <summary>
    /// The Cond variants have their own SpTableEnum members, separate from the base tables.
    /// </summary>
    T6_11_1_Cond T6_11_1_Cond { get; }

    T6_11_2 T6_11_2 { get; }
    T6_11_3 T6_11_3 { get; }
    T6_11_4 T6_11_4 { get; }

    T6_11_5 T6_11_5 { get; }

    T6_11_5_Cond T6_11_5_Cond { get; }
    T6_11_K1 T6_11_K1 { get; }

    #endregion

    #region Установленная мощность электроответелей

    /// <summary>
    /// This table has the identifier SP_T6_9, which lacks the underscore used by the other
    /// identifiers.
    /// </summary>
    T6_9 T6_9 { get; }

    #endregion

    #region Освещение

    /// <summary>
    ///     РТМ - Т.1 - автомобильные дороги, дублирует свойства глобальной таблицы "РТМ - 02 Таблица 1",
    ///     прежний запрос: {@link RtmDictionaryService#getLuminantIntensity(LuminantIntensityEnum, int) }
    /// </summary>
    RTM_T_1 RTM_T_1 { get; }

    /// <summary>
    ///     РТМ - Т.2 - автомобильные дороги, дублирует свойства глобальной таблицы "РТМ - 02 Таблица 2",
    ///     прежний запрос: {@link RtmDictionaryService#getLightingVOptimal(int) }
    /// </summary>
    RTM_T_2 RTM_T_2 { get; }

    #endregion

    /// <summary>
    ///     Показать редактор таблиц со значениями таблиц СП
    /// </summary>
    void ShowTableEditor();

    /// <summary>
    ///     Сохранить изменения в таблицах СП
    /// </summary>
    void Save();
}
