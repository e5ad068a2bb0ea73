namespace Prisarix.SCS
{
    /// <summary>
    /// Распределение прокладки кабелей по группам
    /// </summary>
    public static class GroomingGroups
    {
        /// <summary>
        /// Провода_напряжением_менее_или_равно_16мм2_ПВ_в_металлорукаве_кабелепроводе
        /// Изоляция: ПВХ, полиэтилен
        /// Способы прокладки:  В_металлорукаве, В_кабелепроводе_(труба)
        /// </summary>
        public const string PW_WR_16_GR1 = "PW_WR_16";
        /// <summary>
        /// Провода_напряжением_256_____500_В_ПВ_в_металлорукаве_кабелепроводе
        /// Изоляция: ПВХ, полиэтилен
        /// Способы прокладки:  В_металлорукаве, В_кабелепроводе_(труба)
        /// </summary>
        public const string PW_WR_GR2 = "PW_WR";
        /// <summary>
        /// Провода_напряжением_менее_или_равно_16мм2_ПВ_в_мет_рукаве_профилированном_лотке
        /// Изоляция: ПВХ, полиэтилен
        /// Способы прокладки:  В_металлорукаве, В_профилированном_лотке
        /// </summary>
        public const string PW_WR_MS_16_GR3 = "PW_WR_MS_16";
        /// <summary>
        /// Провода_напряжением_256_____500_В_ПВ_в_мет_рукаве_профилированном_лотке
        /// Изоляция: ПВХ, полиэтилен
        /// Способы прокладки:  В_металлорукаве, В_профилированном_лотке
        /// </summary>
        public const string PW_WR_MS_GR4 = "PW_WR_MS";
        /// <summary>
        /// Провода_напряжением_менее_или_равно_16мм2_ПВ_в_гибком_металлорукаве
        /// Изоляция: ПВХ, полиэтилен
        /// Способы прокладки:  В_гибком_металлорукаве
        /// </summary>
        public const string PW_WR_RS_16_GR5 = "PW_WR_RS_16";
        /// <summary>
        /// Провода_напряжением_256_____500В_ПВнутреннее_ВО_в_стальных_трубах
        /// Изоляция: ПВХ, полиэтилен
        /// Способы прокладки:  В_гибком_металлорукаве
        /// </summary>
        public const string PW_WR_RS_GR6 = "PW_WR_RS";
        /// <summary>
        /// Кабели_и_провода_напряжением_менее_или_равно_16мм2_Медной_токопроводящей_жилой_с_изоляцией_ПВХ_Полиэтиленовой_резиной_в_оболочке_из_ПВХ_на_лестничных_конструкциях
        /// Изоляция: ПВХ, полиэтилен
        /// Способы прокладки:  На_лестничных_конструкциях
        /// </summary>
        public const string PW_LT_16_GR7 = "PW_LT_16";
        /// <summary>
        /// Кабели_и_провода_напряжением_256_____500_В_Медной_токопроводящей_жилой_с_изоляцией_ПВХ_Полиэтиленовой_резиной_в_оболочке_из_ПВХ_на_лестничных_конструкциях
        /// Изоляция: ПВХ, полиэтилен
        /// Способы прокладки:  На_лестничных_конструкциях
        /// </summary>
        public const string PW_LT_GR8 = "PW_LT";
        /// <summary>
        /// Кабели_и_провода_напряжением_менее_16мм2_Алюминиевой_токопроводящей_жилой_с_изоляцией_ПВХ_Полиэтиленовой_резиной_в_оболочке_из_ПВХ_на_лестничных_конструкциях
        /// Изоляция: ПВХ, полиэтилен
        /// Способы прокладки:  На_лестничных_конструкциях
        /// </summary>
        public const string PW_LT_AL_16_GR9 = "PW_LT_AL_16";
        /// <summary>
        /// Кабели_и_провода_напряжением_256_____500_В_Алюминиевой_токопроводящей_жилой_с_изоляцией_ПВХ_Полиэтиленовой_резиной_в_оболочке_из_ПВХ_на_лестничных_конструкциях
        /// Изоляция: ПВХ, полиэтилен
        /// Способы прокладки:  На_лестничных_конструкциях
        /// </summary>
        public const string PW_LT_AL_GR10 = "PW_LT_AL";
        /// <summary>
        /// Провода_напряжением_менее_или_равно_16мм2_ПВ_в_металлорукаве_кабелепроводе_труба
        /// Изоляция: Резиновая, полиэтилен
        /// Способы прокладки:  В_металлорукаве, В_кабелепроводе_(труба)
        /// </summary>
        public const string PW_LT_RP_16_GR11 = "PW_LT_RP_16";
        /// <summary>
        /// Провода_напряжением_256_____500_В_ПВ_в_металлорукаве_кабелепроводе
        /// Изоляция: Резиновая, полиэтилен
        /// Способы прокладки:  В_металлорукаве, В_кабелепроводе_(труба)
        /// </summary>
        public const string PW_LT_RP_GR12 = "PW_LT_RP";
        /// <summary>
        /// Связь_Кабели_с_показателем_кабеленесущей_способности_кабельных_линий_Q_от_42
        /// Изоляция: -
        /// Способы прокладки:  -
        /// </summary>
        public const string CN_MORE_42_GR13 = "CN_MORE_42";
        /// <summary>
        /// Связь_Кабели_с_показателем_кабеленесущей_способности_кабельных_линий_Q_менее_42
        /// Изоляция: -
        /// Способы прокладки:  -
        /// </summary>
        public const string CN_LOW_GR14 = "CN_LOW";
        /// <summary>
        /// Искробезопасная_электрическая_цепь
        /// Изоляция: -
        /// Способы прокладки:  -
        /// </summary>
        public const string CN_SPARCKLE_GR15 = "CN_SPARCKLE";
        /// <summary>
        /// Группа не определена
        /// Изоляция: -
        /// Способы прокладки:  -
        /// </summary>
        public const string GR16 = "UNKNOWN";
        /// <summary>
        /// Кабели с огнестойкой изоляцией для промежуточной прокладки
        /// Изоляция: -
        /// Способы прокладки:  -
        /// </summary>
        public const string GrOpsFireProofCable = "FPC";

        /// <summary>
        /// Получить ПУЭ группу прокладки кабеля по системному имени
        /// </summary>
        /// <param name="groupName">Системное имя группы</param>
        /// <returns>Группа прокладки кабеля</returns>
        public static PueCableGroupEnum GetPueCableGroup(string groupName)
        {
            // Maps the system name of a laying group to its electrical code category. The match is
            // exact and case-sensitive, so "pw_wr" or a name with trailing spaces falls to the
            // default arm. Null also reaches the default, because constant patterns never match
            // null. Both an explicit "UNKNOWN" and any unrecognised name give G_16, so a caller
            // cannot tell a typo from a deliberately undefined group. The fire-proof group "FPC"
            // is the only one that maps past G_16, to G_17. When a new group constant is added, it
            // needs its own arm here, or it will silently land in G_16. Keep each constant's
            // string unique; a duplicate value would make the switch fail to compile.
            return groupName switch
            {
                PW_WR_16_GR1 => PueCableGroupEnum.G_1,
                PW_WR_GR2 => PueCableGroupEnum.G_2,
                PW_WR_MS_16_GR3 => PueCableGroupEnum.G_3,
                PW_WR_MS_GR4 => PueCableGroupEnum.G_4,
                PW_WR_RS_16_GR5 => PueCableGroupEnum.G_5,
                PW_WR_RS_GR6 => PueCableGroupEnum.G_6,
                PW_LT_16_GR7 => PueCableGroupEnum.G_7,
                PW_LT_GR8 => PueCableGroupEnum.G_8,
                PW_LT_AL_16_GR9 => PueCableGroupEnum.G_9,
                PW_LT_AL_GR10 => PueCableGroupEnum.G_10,
                PW_LT_RP_16_GR11 => PueCableGroupEnum.G_11,
                PW_LT_RP_GR12 => PueCableGroupEnum.G_12,
                CN_MORE_42_GR13 => PueCableGroupEnum.G_13,
                CN_LOW_GR14 => PueCableGroupEnum.G_14,
                CN_SPARCKLE_GR15 => PueCableGroupEnum.G_15,
                GR16 => PueCableGroupEnum.G_16,
                GrOpsFireProofCable => PueCableGroupEnum.G_17,
                _ => PueCableGroupEnum.G_16
            };
        }
    }
}
