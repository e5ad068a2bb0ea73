/*
 * Group node in the wizard tree that shows the localized title for control zones and a fixed icon.
 */
using System;
using System.Collections.Generic;
using Prisarix.CAE;
using Prisarix.OPS.Localization;
using Prisarix.Platform.Localization;
using Prisarix.Studio.Tree;

namespace Prisarix.OPS.BuildingModels.FireAlarmControlZone.ViewModels;

public sealed class FireAlarmControlZonesViewModel : ItemComposite
{
	public override string Text => OpsCoreLocalizationDictionary.ЗоныКонтроляСистемыПожарнойСигнализации.GetLocalizedString();

	public override IEnumerable<Enum> Images
	{
		get
		{
			return [CAE.Images.FireAlarmControllZones];
		}
	}
}
