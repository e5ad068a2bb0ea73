/*
 * Produces FittingCreator instances for a fitting type id by finding the matching description in
 * the native list. The default creator uses the fitting id from the data settings read at
 * construction. When no description matches, the user sees an error naming the type and null is
 * returned. The type's UgoTypeAttribute text is used if the id is registered, otherwise the fixed
 * text "Unknown type".
 */
using System;
using System.Collections.Generic;
using Prisarix.Acad.Interop.NativeComponent;
using Prisarix.Platform.Localization;
using Prisarix.Platform.PlatformIfaces;
using Prisarix.Utils;
using JetBrains.Annotations;

namespace Prisarix.Acad.Module;

[Component]
[UsedImplicitly]
internal sealed class FittingCreatorFactory :
	IFittingCreatorFactory
{
	private readonly IWoFittingCreator _woFittingCreator;
	private readonly IWoUgoManager _woUgoManager;
	private readonly IMessageBox _messageBox;
	private readonly IUgoTypes _ugoTypes;
	private readonly WoDataCreatorInfo _woDataCreatorInfo;

	public FittingCreatorFactory(IWoFittingCreator woFittingCreator, IWoDataSettings woDataSettings,
		IUgoTypes ugoTypes, IWoUgoManager woUgoManager, IMessageBox messageBox)
	{
		Guard.ThrowIf.Argument.IsNull(messageBox, nameof(messageBox));
		Guard.ThrowIf.Argument.IsNull(woUgoManager, nameof(woUgoManager));
		Guard.ThrowIf.Argument.IsNull(woDataSettings, nameof(woDataSettings));
		Guard.ThrowIf.Argument.IsNull(woFittingCreator, nameof(woFittingCreator));
		Guard.ThrowIf.Argument.IsNull(ugoTypes, nameof(ugoTypes));

		_woFittingCreator = woFittingCreator;
		_woUgoManager = woUgoManager;
		_messageBox = messageBox;
		_ugoTypes = ugoTypes;
		// The settings info is read once here, so if the settings later hold a different info
		// object, the default creator does not see it.
		_woDataCreatorInfo = woDataSettings.WoDataSettings;
	}

	private IReadOnlyList<int> FittingUgoOnScheme() =>
		_ugoTypes.GetAssignableTypeIds(typeof(IFitting));

	/// <summary>
	/// Fetches the whole list on every call and returns the first entry whose element type id
	/// equals the requested one, or null if none does. For example, a list with ids 3, 7, 7 asked
	/// for 7 yields the first 7 entry.
	/// </summary>
	private WoUgoData? GetUgoData(int fittingTypeId)
	{
		_woUgoManager.GetUgoList(out WoUgoData[] var);
		foreach (WoUgoData t_ugo in var)
			if (t_ugo.UgoElemTypeId == fittingTypeId)
				return t_ugo;

		return null;
	}

	#region IFittingCreatorFactory members

	public IFittingCreator? GetDefaultFittingCreator()
	{
		return GetFittingCreator(_woDataCreatorInfo.FittDataId, GetUgoData(_woDataCreatorInfo.FittDataId));
	}

	public IFittingCreator? GetFittingCreator(int fittingTypeId)
	{
		WoUgoData? ugoData = GetUgoData(fittingTypeId);
		return GetFittingCreator(fittingTypeId, ugoData);
	}

	#endregion

	#region Members

	private FittingCreator? GetFittingCreator(int fittingTypeId, WoUgoData? ugoData)
	{
		// A found description always yields a new creator; the message paths below run only when
		// nothing was found.
		if (ugoData.HasValue)
			return new FittingCreator(_woFittingCreator, ugoData.Value);

		if (_ugoTypes.ContainsTypeId(fittingTypeId))
		{
			Type type = _ugoTypes.GetTypeById(fittingTypeId);
			// Requires the registered type to carry UgoTypeAttribute, whose Text fills the
			// placeholder in the localized message.
			var ugoTypeA = (UgoTypeAttribute)Attribute.GetCustomAttribute(type, typeof(UgoTypeAttribute))!;
			_messageBox.Show(
				string.Format(PlatformLocalizationDictionary.UgoUnavailable.GetLocalizedString(), ugoTypeA.Text),
				PlatformLocalizationDictionary.Error.GetLocalizedString(),
				MessageBoxButton.OK,
				MessageBoxImage.Error);
		}
		else
		{
			_messageBox.Show(
				string.Format(PlatformLocalizationDictionary.UgoUnavailable.GetLocalizedString(), "Unknown type"),
				PlatformLocalizationDictionary.Error.GetLocalizedString(),
				MessageBoxButton.OK,
				MessageBoxImage.Error);
		}

		return null;
	}

	#endregion
}
