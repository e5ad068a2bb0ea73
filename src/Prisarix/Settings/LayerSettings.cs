/*
 * Caches layer records from the layers settings file by device name, and writes new layer records
 * to that file. GetLayer reads a record at most once per name and serves later calls from the
 * dictionary. AddLayer writes only to the file.
 */
using System.Collections.Generic;
using Prisarix.Platform.Localization;
using Prisarix.Acad;
using Prisarix.Graphic.DrawStyles;
using Prisarix.Utils;

namespace Prisarix.Settings
{
    [Component]
    public sealed class LayerSettings : ILayerSettings
    {
        private const string LayersFileName = "Layers.config";

        public AcadSystemLayer GetLayer(string deviceName)
        {
            // A null device name is keyed as the empty string, so null and "" share one cache
            // entry. The settings lookup below still receives the name exactly as passed.
            if (_layers.TryGetValue(deviceName ?? string.Empty, out var layer))
            {
                return layer;
            }

            layer = SettingsManager.GetSettingRecord<AcadSystemLayer>(LayersFileName, deviceName);

            // Add cannot hit a duplicate key, because TryGetValue just failed for this same key.
            _layers.Add(deviceName ?? string.Empty, layer);

            return layer;
        }

        public void AddLayer(
            string categoryName, 
            object descName, 
            string layerName, 
            CwColor? layerColor = null, 
            bool isPrintable = true,
            LineWeigh lineWeigh = LineWeigh.Default,
            bool isEditable = true)
        {
            // A missing colour becomes CwColor.None, and the description object is localized
            // before it is stored. The record goes to the settings file only, so a layer that
            // GetLayer has already cached under that name is not refreshed.
            var layer = new AcadSystemLayer(
                layerName, 
                layerColor ?? CwColor.None, 
                isPrintable,
                lineWeigh, 
                categoryName, 
                LocalizationManager.Localize(descName))
            {
                IsEditable = isEditable
            };

            SettingsManager.AddSettingRecord(LayersFileName, (ISettingItem)layer);
        }

        private readonly Dictionary<string, AcadSystemLayer> _layers = new Dictionary<string, AcadSystemLayer>();
    }
}
