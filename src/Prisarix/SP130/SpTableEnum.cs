namespace Prisarix.SP130;

/// <summary>
/// Identifiers for the code tables that ITableService.GetTable accepts.
/// </summary>
public enum SpTableEnum
{
    /// <summary>
    /// Default value when the actual value is unknown
    /// </summary>
    NOT_ASSIGNED,
    SP_T_6_1_1,
    SP_T_6_1_2,
    SP_T_6_1_3,
    SP_T_6_1_4,
    SP_T_6_2,
    SP_T_6_3,
    SP_P_6_3,
    SP_P_6_4,
    SP_P_6_5,
    SP_T_6_4_1,
    SP_T_6_4_2,
    SP_T_6_5_1,
    SP_T_6_5_2,
    SP_T_6_5_3,
    SP_T_6_5_4,
    SP_T_6_5_5,
    SP_T_6_5_6,
    SP_T_6_5_7,
    SP_T_6_6_1,
    SP_T_6_6_2,
    SP_T_6_8,
    /// <summary>
    /// This name lacks the underscore after SP_T used elsewhere; it identifies table 6.9 and is
    /// kept as written.
    /// </summary>
    SP_T6_9,
    SP_T_6_9_1,
    SP_T_6_9_2,
    SP_T_6_9_3,
    SP_T_6_9_4,
    SP_T_6_9_5,
    SP_T_6_7_8,
    SP_T_6_7_9,
    SP_T_6_7_11,
    SP_T_6_7_12,
    SP_T_6_7_13,
    SP_T_6_7_14,
    SP_T_6_7_15,
    SP_T_6_7_16,
    SP_T_6_7_17,
    SP_T_6_10_1,
    SP_T_6_10_2,
    SP_T_6_11_1,
    SP_T_6_11_1_COND,
    SP_T_6_11_2,
    SP_T_6_11_3,
    SP_T_6_11_4,
    SP_T_6_11_5,
    SP_T_6_11_5_COND,
    /// <summary>
    /// Table 7.1a identifiers come after the section 6 identifiers, so appending keeps existing
    /// values unchanged.
    /// </summary>
    SP_T_6_11_K1,
    /// <summary>
    ///     Потребители освещения. Удельные мощности освещения и осветительные расчётные нагрузки
    /// </summary>
    SP_T_7_1_A_1,
    
    /// <summary>
    ///     Потребители силы (розетки).
    /// </summary>
    SP_T_7_1_A_2,
    
    /// <summary>
    ///     Потребители освещения. Значение коэффициентов спроса для групп потребителей
    /// </summary>
    SP_T_7_1_A_1_1,
    
    /// <summary>
    ///     Потребители силы (розетки). Значения коэффициентов спроса для групп потребителей
    /// </summary>
    SP_T_7_1_A_1_2,

    // Members the callers name beyond the ones above.
    None,
    T733,
    T734,
    T739,
    T741,
    T748_,
    T749_
}
