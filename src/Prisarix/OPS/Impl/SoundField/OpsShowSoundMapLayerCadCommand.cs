/*
 * Asks the user for a sound frequency and applies it to the sound map layer of every paper that
 * holds a selected object. The selection is read first, then the prompt is shown, then the typed
 * text is checked. Only text that parses as a plain integer and matches a member of
 * SoundFrequencies.All goes on to the layer-visibility service. Any other input ends the command
 * without a message.
 */
using System.Globalization;
using System.Linq;
using Prisarix.Acad;
using Prisarix.Acad.CadCommand;
using Prisarix.Acad.Interop.NativeComponent;
using Prisarix.Acad.ObjectService;
using Prisarix.OPS.Enums;
using Prisarix.OPS.Localization;
using Prisarix.OPS.Module.SoundMap;
using Prisarix.Platform.Localization;
using Prisarix.Utils;
using OpsLocalization = Prisarix.OPS.Localization.OpsCoreLocalizationDictionary;

namespace Prisarix.OPS.Impl.SoundField
{
	[CadCommand]
	public sealed class OpsShowSoundMapLayerCadCommand : IOpsShowSoundMapLayerCadCommand, ICadCommand
	{
		private readonly ICadOpenService _openService;
		private readonly IAcadHighlightManager _highlightManager;
		private readonly IOpsSoundMapLayerVisibility _layerVisibility;

		public OpsShowSoundMapLayerCadCommand(ICadOpenService openService, IAcadHighlightManager highlightManager, IOpsSoundMapLayerVisibility layerVisibility)
		{
			Guard.ThrowIf.Argument.IsNull(openService);
			Guard.ThrowIf.Argument.IsNull(highlightManager);
			Guard.ThrowIf.Argument.IsNull(layerVisibility);

			_openService = openService;
			_highlightManager = highlightManager;
			_layerVisibility = layerVisibility;
		}

		public string Group => "CONTEXT_MENU_COMMANDS";

		public string Name => "OPS_SHOW_SOUND_MAP_LAYER";

		public CadCommandTypeEnum Type => CadCommandTypeEnum.Selected;

		public void Invoke()
		{
			// With an empty selection the user is still prompted, but the loop below makes no
			// calls.
			System.Collections.Generic.IReadOnlyList<IAcadObject> objects = _openService.GetSelectedAcadObjects();

			_highlightManager.AcadGetUserInput(OpsLocalization.EnterFrequency.GetLocalizedString<OpsCoreLocalizationDictionary>(), out string frequencyInput);

			if (!TryParseFrequency(frequencyInput, out SoundFrequency frequency))
				return;

			// Distinct makes sure a paper shared by several selected objects is passed to ShowOnly
			// only once.
			foreach (int paperId in objects.Select(o => o.AcId.paperId).Distinct())
			{
				_layerVisibility.ShowOnly(paperId, frequency);
			}
		}

		private static bool TryParseFrequency(string input, out SoundFrequency frequency)
		{
			// Null input becomes null through ?. and fails the parse. Trim is needed because
			// NumberStyles.None rejects surrounding whitespace, signs, separators and decimal
			// points. So " 500 " parses to 500, while "-500", "5,00" and "500.0" fail. A parsed
			// number is accepted only if its cast to SoundFrequency is found in
			// SoundFrequencies.All.
			if (int.TryParse(input?.Trim(), NumberStyles.None, CultureInfo.InvariantCulture, out int frequencyValue) &&
			    SoundFrequencies.All.Contains((SoundFrequency)frequencyValue))
			{
				frequency = (SoundFrequency)frequencyValue;
				return true;
			}

			// The out value is reset so the caller never reads a half-set result.
			frequency = default;
			return false;
		}
	}
}
