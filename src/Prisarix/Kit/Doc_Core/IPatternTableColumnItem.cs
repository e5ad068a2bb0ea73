/*
 * Declares a column's type, additional kind and rounding, and the localized enum of additional
 * column kinds.
 */
using Prisarix.Kit.Localization;
using Prisarix.Reflection;
using Prisarix.Studio.DocCore;

namespace Prisarix.Kit.Doc_Core
{
    public interface IPatternTableColumnItem
    {
        PatternGroupColumnType ColumnType { get; set; }

        PatternGroupAddColumnType AddColumnType { get; set; }

        RoundEnum RoundType { get; set; }
	}

	[Enum(PatternGroupAddColumnType.DIGITAL, KitLocalizationDictionary.Цифровой,
		PatternGroupAddColumnType.STRING, KitLocalizationDictionary.Текстовый)]
	public enum PatternGroupAddColumnType
	{
		DIGITAL,
		STRING,

		// The callers' other names of the numeric kind.
		Digital = DIGITAL,
		/// <summary>
		/// Digital and NUMBER have DIGITAL's underlying value, so comparisons treat all three as
		/// the same member.
		/// </summary>
		NUMBER = DIGITAL,
	}
}
