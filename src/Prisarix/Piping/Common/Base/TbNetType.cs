using Prisarix.CAE.Localization;
using Prisarix.Piping.Common.Localization;
using Prisarix.Reflection;

namespace Prisarix.Piping.Common.Base
{
    /// <summary>
    /// Типы трубопроводов по системам (определены в гостах 21. 110.5 - 95)
    /// </summary>
    [EnumAttribute(
        TbNetType.None, CaeProjectLocalizationDictionary.Отсутствуют,
        //холодное водоснабжение 
        TbNetType.ColdPotable, PipingCommonLocalizationDictionary.В1_хозяйственно_питьевойВодопровод_,
        TbNetType.ColdFire, PipingCommonLocalizationDictionary.В2_противопожарныйВодопровод_,
        //горячее водоснабжение 
        TbNetType.HotFeed, PipingCommonLocalizationDictionary.Т3_подающийТрубопроводГорячейВодыДляГорячегоВодоснабжения_,
        TbNetType.HotCirc, PipingCommonLocalizationDictionary.Т4_циркуляционныйТрубопроводГорячейВодыДляГорячегоВодоснабжения_,
        //канализация 
        TbNetType.SewerDomestic, PipingCommonLocalizationDictionary.К1_бытоваяКаналазация_,
        TbNetType.SewerStorm, PipingCommonLocalizationDictionary.К2_дождеваяКанализация_,
        //теплопровод 
        TbNetType.Heat, PipingCommonLocalizationDictionary.Т0ТеплопроводОбщееОбозначение,
        TbNetType.HeatFead, PipingCommonLocalizationDictionary.Т1ПодающийТрубопроводГорячейВодыДляОтопленияИВентиляции_вТ_ч_Кондиционирования__АТакжеОбщийДляОтопления_Вентиляции_ГорячегоВодоснабженияИТехнологическихПроцессов,
        TbNetType.HeatReturn, PipingCommonLocalizationDictionary.Т2ОбратныйТрубопровод,
        TbNetType.HeatFeedTech, PipingCommonLocalizationDictionary.Т5ПодающийТрубопроводГорячейВодыДляТехнологическихПроцессов,
        TbNetType.HeatReturnTech, PipingCommonLocalizationDictionary.Т6ОбратныйТрубопроводГорячейВодыДляТехнологическихПроцессов,
        //паропровод 
        TbNetType.SteamFead, PipingCommonLocalizationDictionary.Т7ТрубопроводПара_паропровод_,
        TbNetType.SteamReturn, PipingCommonLocalizationDictionary.Т8ТрубопроводКонденсата_конденсатопровод_)]
    public enum TbNetType
    {
        /// <summary>
        /// Неизвестный тип
        /// </summary>
        None,
        /// <summary>
        /// Трубопровод холодного хоз-питьевого водоснабжения
        /// </summary>
        ColdPotable,
        /// <summary>
        /// Трубопровод холодного пожарнного водоснабжения 
        /// </summary>
        ColdFire,
        /// <summary>
        /// Подающий трубопровод горячего водообеспечения
        /// </summary>
        HotFeed,
        /// <summary>
        /// Циркуляционный трубопровод горячего водообеспечения
        /// </summary>
        HotCirc,
        /// <summary>
        /// Канализация
        /// </summary>
        SewerDomestic,
        /// <summary>
        /// Ливневая канализация
        /// </summary>
        SewerStorm,
        /// <summary>
        /// Общее обозначение теплопровода,не указывает временной режим работы трубопровода.
        /// 
        /// </summary>
        Heat,
        /// <summary>
        /// 	Подающий трубопровод горячей воды для отопления и вентиляции, кондиционирования, а также общий для отопления, вентиляции, горячего водоснабжения и технологических процессов(до первого ответвления поквартиральной системы отопления).
        /// </summary>
        HeatFead,
        /// <summary>
        /// Обратный теплопровод
        /// </summary>
        HeatReturn,
        /// <summary>
        /// 	Подающий трубопровод горячей воды для технологических процессов.
        /// </summary>
        HeatFeedTech,
        /// <summary>
        /// Обратный трубопровод горячей воды для технологических процессов.
        /// </summary>
        HeatReturnTech,
        /// <summary>
        /// Подающий трубопровод пара (паропровод)
        /// </summary>
        SteamFead,
        /// <summary>
        /// Трубопровод конденсата (конденсатопровод)
        /// </summary>
        SteamReturn
    }
}
