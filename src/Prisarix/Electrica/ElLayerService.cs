/*
 * Registers the electrical module's drawing layers with the layer settings service, and for most
 * device layers adds a matching height entry with the height manager, all when the component is
 * activated. Each layer has a fixed key string, a localization entry as its name and a localized
 * string as its third argument. Device layers pass an explicit colour and a true flag, while the
 * first five layers (contour, two isoline layers, legend and dot field) get no height entry.
 * Registration happens in Activate rather than the constructor, so the layers exist only after the
 * framework has activated this component.
 */
using Prisarix.CAE;
using Prisarix.Graphic.DrawStyles;
using Prisarix.ModuleBase;
using Prisarix.ObjectLib.ESN.Db.Localization;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Platform.Localization;
using Prisarix.Settings;
using Prisarix.Utils;

namespace Prisarix.Electrica
{
    /// <summary>
    /// Component built by the framework; its two collaborators arrive through the constructor and
    /// are used only in Activate.
    /// </summary>
    [Component]
    public sealed class ElLayerService : CwComponent
    {
        /// <summary>
        /// Layer registry that receives every AddLayer call; the same key strings are reused for
        /// the height registrations, so both services refer to a layer by one name.
        /// </summary>
        private readonly Prisarix.Settings.ILayerSettings _settingsServiceLayerSettings;
        /// <summary>
        /// Height registry; it receives entries only for layers that carry a height, each keyed
        /// with the same string as its layer.
        /// </summary>
        private readonly ICaeHeightManager _caeHeightManager;

        /// <summary>
        /// Only stores the injected services and registers nothing, so no layer is visible until
        /// Activate runs.
        /// </summary>
        public ElLayerService(ILayerSettings settingsServiceLayerSettings, ICaeHeightManager caeHeightManager)
        {
            _settingsServiceLayerSettings = settingsServiceLayerSettings;
            _caeHeightManager = caeHeightManager;
        }

        /// <summary>
        /// Runs the whole registration in one pass; each AddHeight follows its AddLayer with an
        /// identical key and localization entry, and every height starts at 0. A new device layer
        /// that needs a height must get both calls with the same key, since nothing here links them
        /// otherwise.
        /// </summary>
        public override void Activate()
        {
            // Apart from ElComplexConsumer, this is the only layer given a real colour, Navy; the
            // remaining optional arguments are left to whatever AddLayer uses when they are
            // omitted.
            _settingsServiceLayerSettings.AddLayer("LightingAreaContour", WireCommonLocalizationDictionary.LightingAreaContour, ElsLocalizationDictionary.LightingAreaContourLayer.GetLocalizedString(), CwColors.Navy);
            // These four layers pass only key, name entry and localized string, so colour, flag
            // and line weight fall to AddLayer's defaults, and none of them gets a height entry.
            _settingsServiceLayerSettings.AddLayer("AcadIsolineComplex", WireCommonLocalizationDictionary.AcadIsolineComplex, ElsLocalizationDictionary.IsolineComplexLayer.GetLocalizedString());
            _settingsServiceLayerSettings.AddLayer("AcadIsolineEmergencyComplex", WireCommonLocalizationDictionary.AcadIsolineEmergencyComplex, ElsLocalizationDictionary.IsolineEmergencyComplexLayer.GetLocalizedString());
            _settingsServiceLayerSettings.AddLayer("IlluminationLegend", WireCommonLocalizationDictionary.ElIlluminationLegend, ElsLocalizationDictionary.IlluminationLegendLayer.GetLocalizedString());
            _settingsServiceLayerSettings.AddLayer("ElDotField", WireCommonLocalizationDictionary.ElDotField, ElsLocalizationDictionary.ElDotField.GetLocalizedString());
            // First layer with the explicit None colour and true flag; its height entry uses the
            // same WireCommon dictionary entry as the layer.
            _settingsServiceLayerSettings.AddLayer("ScsTrace", WireCommonLocalizationDictionary.ScsTrace, ElsLocalizationDictionary.ElScsTrace.GetLocalizedString(), CwColor.None, true);
            _caeHeightManager.AddHeight("ScsTrace", WireCommonLocalizationDictionary.ScsTrace, 0);

            // From here on every device layer passes the shared ElGadgetLayer string as its third
            // argument, so they all carry the same localized text there.
            _settingsServiceLayerSettings.AddLayer("ElBox", ElsLocalizationDictionary.ElBox, ElsLocalizationDictionary.ElGadgetLayer.GetLocalizedString(), CwColor.None, true);
            _caeHeightManager.AddHeight("ElBox", ElsLocalizationDictionary.ElBox, 0);

            _settingsServiceLayerSettings.AddLayer("ElShieldingUnit", ElsLocalizationDictionary.ElShieldingUnit, ElsLocalizationDictionary.ElGadgetLayer.GetLocalizedString(), CwColor.None, true);
            _caeHeightManager.AddHeight("ElShieldingUnit", ElsLocalizationDictionary.ElShieldingUnit, 0);

            // ElCase is registered like the other device layers but gets no height entry, so the
            // height manager holds no ElCase key.
            _settingsServiceLayerSettings.AddLayer("ElCase", WireCommonLocalizationDictionary.ElCase, ElsLocalizationDictionary.ElGadgetLayer.GetLocalizedString(), CwColor.None, true);

            _settingsServiceLayerSettings.AddLayer("ElLighting", WireCommonLocalizationDictionary.Lighting, ElsLocalizationDictionary.ElGadgetLayer.GetLocalizedString(), CwColor.None, true);
            _caeHeightManager.AddHeight("ElLighting", WireCommonLocalizationDictionary.Lighting, 0);

            _settingsServiceLayerSettings.AddLayer("ElSocket", ElsLocalizationDictionary.ElSocket, ElsLocalizationDictionary.ElGadgetLayer.GetLocalizedString(), CwColor.None, true);
            _caeHeightManager.AddHeight("ElSocket", ElsLocalizationDictionary.ElSocket, 0);
            _settingsServiceLayerSettings.AddLayer("ElSwitch", ElsLocalizationDictionary.ElSwitch, ElsLocalizationDictionary.ElGadgetLayer.GetLocalizedString(), CwColor.None, true);
            _caeHeightManager.AddHeight("ElSwitch", ElsLocalizationDictionary.ElSwitch, 0);
            _settingsServiceLayerSettings.AddLayer("ElCSwitch", ElsLocalizationDictionary.ElCSwitch, ElsLocalizationDictionary.ElGadgetLayer.GetLocalizedString(), CwColor.None, true);
            _caeHeightManager.AddHeight("ElCSwitch", ElsLocalizationDictionary.ElCSwitch, 0);
            _settingsServiceLayerSettings.AddLayer("ElEngine", ElsLocalizationDictionary.ElEngine, ElsLocalizationDictionary.ElGadgetLayer.GetLocalizedString(), CwColor.None, true);
            _caeHeightManager.AddHeight("ElEngine", ElsLocalizationDictionary.ElEngine, 0);
            // The only layer with an explicit line weight, LineWeight030, and with the Aqua
            // colour; like ElCase it gets no height entry.
            _settingsServiceLayerSettings.AddLayer("ElComplexConsumer", ElsLocalizationDictionary.ElComplexConsumer, ElsLocalizationDictionary.ElGadgetLayer.GetLocalizedString(), CwColors.Aqua, true, LineWeigh.LineWeight030);
            _settingsServiceLayerSettings.AddLayer("ElHeater", ElsLocalizationDictionary.ElHeater, ElsLocalizationDictionary.ElGadgetLayer.GetLocalizedString(), CwColor.None, true);
            _caeHeightManager.AddHeight("ElHeater", ElsLocalizationDictionary.ElHeater, 0);
            _settingsServiceLayerSettings.AddLayer("ElBaseBoard", ElsLocalizationDictionary.ElBaseBoard, ElsLocalizationDictionary.ElGadgetLayer.GetLocalizedString(), CwColor.None, true);
            _caeHeightManager.AddHeight("ElBaseBoard", ElsLocalizationDictionary.ElBaseBoard, 0);
            _settingsServiceLayerSettings.AddLayer("ElComplexBoard", ElsLocalizationDictionary.ElBaseBoard, ElsLocalizationDictionary.ElGadgetLayer.GetLocalizedString(), CwColor.None, true);
            _caeHeightManager.AddHeight("ElComplexBoard", ElsLocalizationDictionary.ElBaseBoard, 0);
            _settingsServiceLayerSettings.AddLayer("ElDdConsumer", ElsLocalizationDictionary.ElDdConsumer, ElsLocalizationDictionary.ElGadgetLayer.GetLocalizedString(), CwColor.None, true);
            _caeHeightManager.AddHeight("ElDdConsumer", ElsLocalizationDictionary.ElDdConsumer, 0);
            _settingsServiceLayerSettings.AddLayer("ElTransformer", ElsLocalizationDictionary.ElTransformer, ElsLocalizationDictionary.ElGadgetLayer.GetLocalizedString(), CwColor.None, true);
            _caeHeightManager.AddHeight("ElTransformer", ElsLocalizationDictionary.ElTransformer, 0);

            _settingsServiceLayerSettings.AddLayer("ElSingleBox", ElsLocalizationDictionary.ElSingleBox, ElsLocalizationDictionary.ElGadgetLayer.GetLocalizedString(), CwColor.None, true);
            _caeHeightManager.AddHeight("ElSingleBox", ElsLocalizationDictionary.ElSingleBox, 0);
            _settingsServiceLayerSettings.AddLayer("ElPushButtonStation", ElsLocalizationDictionary.ElPushButtonStation, ElsLocalizationDictionary.ElGadgetLayer.GetLocalizedString(), CwColor.None, true);
            _caeHeightManager.AddHeight("ElPushButtonStation", ElsLocalizationDictionary.ElPushButtonStation, 0);
            _settingsServiceLayerSettings.AddLayer("ElLocalControlStation", ElsLocalizationDictionary.ElLocalControlStation, ElsLocalizationDictionary.ElGadgetLayer.GetLocalizedString(), CwColor.None, true);
            _caeHeightManager.AddHeight("ElLocalControlStation", ElsLocalizationDictionary.ElLocalControlStation, 0);
            _settingsServiceLayerSettings.AddLayer("ElCentralControlStation", ElsLocalizationDictionary.ElCentralControlStation, ElsLocalizationDictionary.ElGadgetLayer.GetLocalizedString(), CwColor.None, true);
            _caeHeightManager.AddHeight("ElCentralControlStation", ElsLocalizationDictionary.ElCentralControlStation, 0);
            _settingsServiceLayerSettings.AddLayer("ElCompensatorReactivePower", ElsLocalizationDictionary.ElCompensatorReactivePower, ElsLocalizationDictionary.ElGadgetLayer.GetLocalizedString(), CwColor.None, true);
            _caeHeightManager.AddHeight("ElCompensatorReactivePower", ElsLocalizationDictionary.ElCompensatorReactivePower, 0);

            // Last pair; as in every pair above, the height key matches the layer key exactly.
            _settingsServiceLayerSettings.AddLayer("ElFrequenceTransformerBox", ElsLocalizationDictionary.ElFrequenceTransformerBox, ElsLocalizationDictionary.ElGadgetLayer.GetLocalizedString(), CwColor.None, true);
            _caeHeightManager.AddHeight("ElFrequenceTransformerBox", ElsLocalizationDictionary.ElFrequenceTransformerBox, 0);
        }
    }
}
