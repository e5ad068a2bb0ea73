using Prisarix.Acad;
using Prisarix.Graphic.DrawStyles;

namespace Prisarix.Settings
{
    /// <summary>
    /// The layers of the system objects, one record a device name, kept in the layers settings file.
    /// </summary>
    public interface ILayerSettings
    {
        /// <summary> The layer record of <paramref name="deviceName"/>, or null when the file has none. </summary>
        AcadSystemLayer GetLayer(string deviceName);

        /// <summary> Adds a layer record; <paramref name="descName"/> is localized before it is stored. </summary>
        void AddLayer(string categoryName, object descName, string layerName, CwColor layerColor, bool isPrintable, LineWeigh lineWeigh = LineWeigh.Default);
    }
}
