/*
 * Tree node for a building. The first constructor sets Building and the second sets
 * LegacyBuildingNumber. Text uses Building's name when Building is non-null, and otherwise puts
 * the number into a localized format string.
 */
using System;
using System.Collections.Generic;
using JetBrains.Annotations;
using Prisarix.Acad.Ifaces.Contours;
using Prisarix.CAE.Localization;
using Prisarix.Platform.Localization;
using Prisarix.Studio.Tree;

namespace Prisarix.CAE.TreeFloatingPropertyPage.TreeStructure;

internal sealed class BuildingNode : ItemComposite
{
	[CanBeNull]
	public IBimBuildingAreaContour Building { get; }

	public BuildingNode(IBimBuildingAreaContour building) => Building = building;

	public BuildingNode(int buildingNumber) => LegacyBuildingNumber = buildingNumber;

	public int? LegacyBuildingNumber { get; }

	public override string Text =>
		Building != null
			? Building.Name
			: string.Format(CaeProjectLocalizationDictionary.Здание_0_.GetLocalizedString(), LegacyBuildingNumber);

	public override IEnumerable<Enum> Images => new List<Enum>{ Prisarix.CAE.Images.Building };
}
