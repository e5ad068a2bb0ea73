/*
 * Supplies property-grid buttons for a selected notifier and handles their clicks.
 * GetToolStripItems offers two buttons, but only when the first selected object is a notifier that
 * has a database reference and supports a sound zone. One button redraws the sound zone. The other
 * sets up the hosting structure-compose window with an after-close action and then closes it. That
 * action asks the user for a point in the drawing, stores the point as the notifier's supporting
 * vector, saves the notifier and redraws its zone.
 */
using System.Collections.Generic;
using Prisarix.CAE;
using Prisarix.Data;
using Prisarix.OPS.Interfaces.OpsDeviceShells;
using Prisarix.OPS.Localization;
using Prisarix.Platform.Localization;
using Prisarix.Studio.Forms;
using Prisarix.CAE.GUI.StructureCompose;
using Prisarix.Acad;
using Prisarix.Acad.Interop.NativeComponent;
using Prisarix.Studio.WPF.PropertyGrid;
using Prisarix.Utils;
using Prisarix.CAE.Localization;
using Images = Prisarix.OPS.OpsImages.OpsImages;

namespace Prisarix.OPS.Impl.Devices;

public sealed class OpsNotifierMenu : IPropertyGridMenuProvider {
	private readonly IScaledSelectionService _scaledSelectionService;
	private readonly IAcadDBSetter _acadDBSetter;

	public OpsNotifierMenu()
	{
		// Both services are resolved once, when the menu is created, and are reused by every click
		// handler.
		_scaledSelectionService = CwPlatform.ResolveNotNull<IScaledSelectionService>();
		_acadDBSetter = CwPlatform.ResolveNotNull<IAcadDBSetter>();
	}

	/// <summary>
	/// Gets the tool strip items.
	/// </summary>
	/// <param name="objs">The objs.</param>
	/// <returns>The tool strip items.</returns>
	public List<PropertyGridButtonCommandItem> GetToolStripItems(List<object> objs)
	{
		var results = new List<PropertyGridButtonCommandItem>();

		// Only the first selected object is checked, so it alone decides whether the whole
		// selection gets buttons.
		if (objs[0] is not IOpsNotifier notifier)
		{
			return results;
		}

		if (notifier.IsEmptyDbRef())
		{
			return results;
		}

		if (!notifier.IsSoundZoneSupported())
		{
			return results;
		}

		var updateSoundZoneView = new PropertyGridButtonCommandItem(
			"_updateSoundZoneView",
			ObjectLibOpsLocalizationDictionary.Item__UPDATE_SOUND_ZONE_VIEW.GetLocalizedString(),
			Images.UpdateSoundZone);

		updateSoundZoneView.Click += UpdateSoundZoneView;

		results.Add(updateSoundZoneView);

		var chooseNotifierAxe = new PropertyGridButtonCommandItem(
			"_chooseNotifierAxe",
			ObjectLibOpsLocalizationDictionary.Item__CHOOSE_NOTIFIER_AXE.GetLocalizedString(),
			Images.ChooseNotifierAxe);

		chooseNotifierAxe.Click += ChooseNotifierAxe;

		results.Add(chooseNotifierAxe);

		return results;
	}

	/// <summary>
	/// Обновление вида зоны звука.
	/// </summary>
	/// <param name="sender">Отправитель.</param>
	/// <param name="propertyGridButtonEventArg">Аргументы события.</param>
	private void UpdateSoundZoneView(object sender, PropertyGridButtonEventArg propertyGridButtonEventArg)
	{
		IOpsNotifier notifier = null;

		// The first notifier among the clicked objects is redrawn; if none of them is a notifier,
		// nothing happens.
		foreach (var o in propertyGridButtonEventArg.Objects)
		{
			notifier = o as IOpsNotifier;

			if (notifier != null)
			{
				break;
			}
		}

		notifier?.DrawSoundZone();
	}

	private void ChooseNotifierAxe(object sender, PropertyGridButtonEventArg eventargs)
	{
		if (eventargs.PropertyGrid is not PropertyGridView propertyGridView)
		{
			return;
		}

		if (propertyGridView.ParentForm is not StructureComposeBaseWindow structureComposeForm)
		{
			return;
		}

		// ShowAgain and OnAfterCloseAction are set before Close(), so they are already in place
		// when the window handles its closing.
		structureComposeForm.ShowAgain = true;
		structureComposeForm.OnAfterCloseAction = SelectSupportingPoint;
		structureComposeForm.Close();
	}

	private void SelectSupportingPoint(StructureComposeBaseWindow form)
	{
		if (form.ViewModel?.SelectedObject is not OpsNotifier notifier)
		{
			return;
		}

		var docId = notifier.AcId.paperId;

		// The point is picked only when the notifier's document is the current one; otherwise the
		// handler returns without prompting.
		if (_acadDBSetter.GetCurrentPaperId() != docId)
		{
			return;
		}

		SelectSupportingPoint(notifier);
	}

	public void SelectSupportingPoint(OpsNotifier notifier)
	{
		// In silent mode no interactive prompt is shown and the notifier is left unchanged.
		if (CwPlatform.Silent)
		{
			return;
		}

		var supApoint = CadNodePropertyHelpers.GetSupAPointBase(
			notifier,
			_scaledSelectionService,
			CaeProjectLocalizationDictionary.SELECT_SUPPORTING_POINT_OF_BEGIN.GetLocalizedString());

		// With no point returned, the notifier is left unchanged.
		if (!supApoint.HasValue)
		{
			return;
		}

		notifier.SupportingVectorX = supApoint.Value.X;
		notifier.SupportingVectorY = supApoint.Value.Y;
		// The flag records that the vector was chosen by the user, and ShowSoundZone makes the
		// zone visible. The notifier is saved before the zone is redrawn.
		notifier.IsUserSupportingVector = true;
		notifier.ShowSoundZone = true;

		notifier.SaveMe();
		notifier.DrawSoundZone();
	}
}
