/*
 * Tree node for one floor number. Its label is a localized format string filled with the floor,
 * and it uses the floor image.
 */
using System;
using System.Collections.Generic;
using Prisarix.CAE.Localization;
using Prisarix.Platform.Localization;
using Prisarix.Studio.Tree;

namespace Prisarix.CAE.TreeFloatingPropertyPage.TreeStructure;

internal sealed class FloorNode(int floor) : ItemComposite, IFloorNode
{
	public int? Floor { get; } = floor;

	public override string Text => string.Format(CaeProjectLocalizationDictionary.Этаж_.GetLocalizedString(), Floor);

	public override IEnumerable<Enum> Images => new List<Enum> { Prisarix.CAE.Images.Floor };
}
