/*
 * Component whose Initialize registers the six heating-net layers in the layer settings and
 * removes three selected-pipe colours from the shared colour settings.
 */
using Prisarix.Acad.Module;
using Prisarix.Graphic.DrawStyles;
using Prisarix.Heating;
using Prisarix.ModuleBase;
using Prisarix.Settings;
using Prisarix.Utils;

namespace Prisarix.Heating;

[Prisarix.Utils.Component]
public sealed class NetsComponent : CwComponent
{
    readonly ILayerSettings _settingsServiceLayerSettings;
    readonly ISettingsService _settingsService;

    public NetsComponent(ILayerSettings settingsServiceLayerSettings, ISettingsService settingsService)
    {
        _settingsServiceLayerSettings = settingsServiceLayerSettings;
        _settingsService = settingsService;
    }

    public override void Initialize()
    {
        // Each layer is registered under its category key, with the category used twice and the
        // localized name as the display name, all green with undefined line weight. The Layers
        // properties look up these same category keys.
        _settingsServiceLayerSettings.AddLayer( Layers.AscoCategory, Layers.AscoCategory, Layers.AscoName, CwColors.Green, true, LineWeigh.Weight_UNDEFINED );
        _settingsServiceLayerSettings.AddLayer( Layers.PipesCategory, Layers.PipesCategory, Layers.PipesName, CwColors.Green, true, LineWeigh.Weight_UNDEFINED );
        _settingsServiceLayerSettings.AddLayer( Layers.DevicesCategory, Layers.DevicesCategory, Layers.DevicesName, CwColors.Green, true, LineWeigh.Weight_UNDEFINED );
        _settingsServiceLayerSettings.AddLayer( Layers.GraphicsCategory, Layers.GraphicsCategory, Layers.GraphicsName, CwColors.Green, true, LineWeigh.Weight_UNDEFINED );
        _settingsServiceLayerSettings.AddLayer( Layers.SystemCategory, Layers.SystemCategory, Layers.SystemName, CwColors.Green, true, LineWeigh.Weight_UNDEFINED );
        _settingsServiceLayerSettings.AddLayer( Layers.CarcassCategory, Layers.CarcassCategory, Layers.CarcassName, CwColors.Green, true, LineWeigh.Weight_UNDEFINED );
        // These removals go through the shared settings service, so they affect every reader of
        // ColorSettings after initialization.
        _settingsService.ColorSettings.RemoveColor( ColorTypes.SelectedPipeFromBackgroundThread );
        _settingsService.ColorSettings.RemoveColor( ColorTypes.SelectedPipeSelectedPoint );
        _settingsService.ColorSettings.RemoveColor( ColorTypes.SelectedPipeUnselectedPoint );
    }
}
