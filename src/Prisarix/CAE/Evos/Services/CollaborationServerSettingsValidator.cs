/*
 * Checks that the collaboration server URL, project and branch settings from the cross-product
 * settings service are not blank, and gathers one localized message for each blank setting. If any
 * are blank, all the messages appear together in one error box with the caller's title, and the
 * check fails.
 */
#nullable enable

using System.Collections.Generic;
using System.Linq;
using Prisarix.Acad.Settings;
using Prisarix.CAE.Evos.Interfaces;
using Prisarix.CAE.Evos.Ui;
using Prisarix.Platform.Localization;
using Prisarix.Platform.PlatformIfaces;
using Prisarix.Utils;

namespace Prisarix.CAE.Evos.Services;

[Component]
internal sealed class CollaborationServerSettingsValidator : ICollaborationServerSettingsValidator
{
	private readonly ICrossProductSettingsService _crossProductSettingsService;
	private readonly IDialogStackMessageBox _messageBox;

	public CollaborationServerSettingsValidator(ICrossProductSettingsService crossProductSettingsService, IDialogStackMessageBox messageBox)
	{
		Guard.ThrowIf.Argument.IsNull(crossProductSettingsService, nameof(crossProductSettingsService));
		Guard.ThrowIf.Argument.IsNull(messageBox, nameof(messageBox));

		_crossProductSettingsService = crossProductSettingsService;
		_messageBox = messageBox;
	}

	/// <summary>
	/// Returns true without showing a dialog when all three settings are set. A value that holds
	/// only whitespace counts as blank.
	/// </summary>
	public bool Validate(string errorTitle)
	{
		Guard.ThrowIf.Argument.IsNull(errorTitle, nameof(errorTitle));

		var errors = new List<string>();

		if (string.IsNullOrWhiteSpace(_crossProductSettingsService.EvosCollaborationServerUrl))
		{
			errors.Add(GalmeriaEvosToolsLocalizationDictionary.UrlCollaborationServerНеНастроен.GetLocalizedString());
		}

		if (string.IsNullOrWhiteSpace(_crossProductSettingsService.EvosCollaborationServerProject))
		{
			errors.Add(GalmeriaEvosToolsLocalizationDictionary.ПроектCollaborationServerНеНастроен.GetLocalizedString());
		}

		if (string.IsNullOrWhiteSpace(_crossProductSettingsService.EvosCollaborationServerBranch))
		{
			errors.Add(GalmeriaEvosToolsLocalizationDictionary.ВеткаCollaborationServerНеНастроена.GetLocalizedString());
		}

		if (!errors.Any())
		{
			return true;
		}

		// The checks run in URL, project, branch order. So if the URL and branch are both blank,
		// the box shows two lines with the URL message first.
		_messageBox.Show(string.Join("\n", errors), errorTitle, MessageBoxImage.Error);
		return false;
	}
}
