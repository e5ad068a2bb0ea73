/*
 * Tree node for one control zone. Its text and single property item come from Zone, and Save
 * delegates to Zone.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Prisarix.CAE;
using Prisarix.CAE.Module.BuildingModel.GUI;
using Prisarix.Studio.Tree;
using Prisarix.Utils;

namespace Prisarix.OPS.BuildingModels.FireAlarmControlZone.ViewModels;

public sealed class FireAlarmControlZoneViewModel : ItemComposite, IModelWizardCoordinatorItem
{
	public FireAlarmControlZoneViewModel(FireAlarmControlZonePropertyItem zone)
	{
		Guard.ThrowIf.Argument.IsNull(zone);
		Zone = zone;
	}

	public FireAlarmControlZonePropertyItem Zone { get; }

	public override string Text => Zone.ZoneName;

	public override IEnumerable<Enum> Images
	{
		get
		{
			return [CAE.Images.FireAlarmControll];
		}
	}

	public IEnumerable<object> PropertyItems => Enumerable.Repeat(Zone, 1);

	/// <summary>
	/// The ZoneName setter raises no change notification, so after a rename this must be called for
	/// the tree to show the new name.
	/// </summary>
	public void UpdateText()
	{
		base.OnTextChanged();
	}

	public void Save()
	{
		Zone.Save();
	}
}
