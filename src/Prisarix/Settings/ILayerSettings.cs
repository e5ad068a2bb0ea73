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
        /// <param name="layerColor">The layer's colour; <see cref="CwColor.None"/> when not given.</param>
        /// <param name="isPrintable">Whether the layer is printed; printed when not given.</param>
        /// <param name="lineWeigh">The layer's line weight.</param>
        /// <param name="isEditable">False for a layer whose record the user may not change in the layers settings.</param>
        void AddLayer(string categoryName, object descName, string layerName, CwColor? layerColor = null, bool isPrintable = true, LineWeigh lineWeigh = LineWeigh.Default, bool isEditable = true);
    }
}
