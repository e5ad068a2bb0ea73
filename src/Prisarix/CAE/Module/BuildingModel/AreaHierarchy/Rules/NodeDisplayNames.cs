using System;
using Prisarix.CAE.Localization;
using Prisarix.CAE.Module.BuildingModel.AreaHierarchy.Models;
using Prisarix.Platform.Localization;

namespace Prisarix.CAE.Module.BuildingModel.AreaHierarchy.Rules;

/// <summary>
/// Maps each area hierarchy level to its localized name; only territory, zone, building and floor
/// nodes have one.
/// </summary>
internal static class NodeDisplayNames
{
	/// <summary>
	/// Получает локализованное отображаемое имя для узла иерархической области.
	/// </summary>
	/// <param name="node">Объект концепции, для которого нужно получить локализованное имя.</param>
	/// <returns>
	/// Локализованное имя узла.
	/// </returns>
	/// <exception cref="ArgumentNullException">
	/// Вызывается, если <paramref name="node"/> равен null.
	/// </exception>
	/// <exception cref="InvalidOperationException">
	/// Вызывается, если для типа узла не определено отображаемое имя.
	/// </exception>
	public static string GetDisplayName(this AreaHierarchyNode node)
	{
		// Checked before the switch, so a null node raises ArgumentNullException rather than
		// reaching the fallback arm.
		Guard.ThrowIf.Argument.IsNull(node, nameof(node));

		// A new node type falls through to InvalidOperationException until it gets its own arm
		// here.
		return node switch
		{
			TerritoryNode territory => string.Format(CaeProjectLocalizationDictionary.ЛогическийУзелТерритории_0_.GetLocalizedString(), territory.Id),
			ZoneNode zone => string.Format(CaeProjectLocalizationDictionary.ЛогическийУзелЗоны_0_.GetLocalizedString(), zone.Id),
			BuildingNode building => string.Format(CaeProjectLocalizationDictionary.ЛогическийУзелЗдания_0_.GetLocalizedString(), building.Id),
			FloorNode floor => string.Format(CaeProjectLocalizationDictionary.ЛогическийУзелЭтажа_0__Здание_1_.GetLocalizedString(), floor.Id.Number, floor.Id.BuildingId),
			_ => throw new InvalidOperationException(
				$"Display name is not defined for {node.GetType().Name}.")
		};
	}
}
