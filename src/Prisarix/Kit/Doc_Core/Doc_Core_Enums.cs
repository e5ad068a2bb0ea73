using Prisarix.Kit.Doc_Core;
using Prisarix.Kit.Localization;
using Prisarix.Reflection;

namespace Prisarix.Kit.Doc_Core
{
    /// <summary>
    /// Each enum value is paired with its localized display label; the attribute lists them in
    /// display order, which differs from the declared order.
    /// </summary>
    [EnumAttribute(PatternGroupColumnType.NOT_CATEGORIZE, KitLocalizationDictionary.НеГруппировать
                 , PatternGroupColumnType.CATEGORIZE, KitLocalizationDictionary.Группировать
                 , PatternGroupColumnType.ADD, KitLocalizationDictionary.Суммировать
                 )]
    public enum PatternGroupColumnType
    {
        CATEGORIZE,
        ADD,
        NOT_CATEGORIZE,

        /// <summary>
        /// A column shown as its text, neither grouped nor summed; the same as <see cref="NOT_CATEGORIZE"/>.
        /// </summary>
        EDIT = NOT_CATEGORIZE
    }

    /// <summary>
    /// Labels complete the phrase "round to" in lower case, so they read naturally after the
    /// round-to caption.
    /// </summary>
    [EnumAttribute(RoundEnum.NotRound, KitLocalizationDictionary.НеОкруглять,
                    RoundEnum.Round, KitLocalizationDictionary.Ближайшего,
                    RoundEnum.Ceiling, KitLocalizationDictionary.БлижайшегоБольшего,
                    RoundEnum.Floor, KitLocalizationDictionary.БлижайшегоМеньшего)]
    public enum RoundEnum
    {
        Round,
        Ceiling,
        Floor,
        NotRound,

        // The callers' name for rounding up.
        Up = Ceiling
    }
}
