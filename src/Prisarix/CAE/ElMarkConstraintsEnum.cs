/*
 * Lists whether a mark filter is applied, and ties each member to a localized display text through
 * the Enum attribute.
 */
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Reflection;

namespace Prisarix.CAE
{
	[Enum(ElMarkConstraintsEnum.NOT_USE_MARK_FILTER, WireCommonLocalizationDictionary.NotUseMarkFilter,
		ElMarkConstraintsEnum.USE_MARK_FILTER, WireCommonLocalizationDictionary.UseMarkFilter)]
	public enum ElMarkConstraintsEnum
	{
		/// <summary>
		/// Numbering starts at 1, so the default value 0 matches no named member.
		/// </summary>
		NOT_USE_MARK_FILTER = 1,

		USE_MARK_FILTER
	}
}
