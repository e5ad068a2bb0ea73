/*
 * Holds the name, colour, print flag and line weight of one drawing layer used by the schema
 * report, as four serialized properties ordered 201 to 204. Init fills these properties.
 * InitLayers then turns their current values into an AcadSystemLayer stored in Layer. Layer has no
 * serialization attribute and stays null until InitLayers runs. ToString renders a localized
 * summary of the name and colour.
 */
using Prisarix.Acad;
using Prisarix.Graphic.DrawStyles;
using Prisarix.OPS.AddIn.Localization;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;
using Prisarix.Studio.Reflection;
using Prisarix.Utils;
using Prisarix.Utils.Reflection;

namespace Prisarix.OPS.Reports.SchemaReport;

public sealed class OpsSchemaLayerSettings
{
    /// <summary>
    ///     Создает описатель слоя.
    /// </summary>
    public void InitLayers()
    {
        // Takes a snapshot of the current values; reassigning LayerName or the other properties
        // later does not change Layer until this runs again.
        Layer = new AcadSystemLayer(LayerName, LayerColor, IsPrintable, LayerLineWeigh);
    }


    /// <summary>
    ///     Инициализация.
    /// </summary>
    /// <param name="layerName">Имя слоя.</param>
    /// <param name="color">Цвет слоя.</param>
    /// <param name="isPrintable">Признак печати слоя.</param>
    /// <param name="weigh">Тип толщины линии</param>
    public void Init (string layerName, CwColor color, bool isPrintable, LineWeigh weigh)
    {
        // IsInitialized tests only LayerName, so calling Init with an empty name still leaves the
        // object reported as uninitialized.
        Guard.ThrowIf.Argument.IsNull (layerName, nameof (layerName));
        LayerName      = layerName;
        LayerColor     = color;
        IsPrintable    = isPrintable;
        LayerLineWeigh = weigh;
    }

    /// <summary> Инициализирован ли объект. </summary>
    public bool IsInitialized => !string.IsNullOrEmpty (LayerName);

    /// <summary> Цвет слоя </summary>
    [PropertyOrder (202)]
    [Property (Text = PlatformLocalizationDictionary.Цвет)]
    [ItemPropertySerializable]
    public CwColor LayerColor { get; set; }

    /// <summary> Тип толщины линии </summary>
    [PropertyOrder (204)]
    [Property (Text = PlatformLocalizationDictionary.ТипТолщиныЛинии)]
    [ItemPropertySerializable]
    public LineWeigh LayerLineWeigh { get; set; }

    /// <summary> Имя слоя </summary>
    [PropertyOrder (201)]
    [Property (Text = PlatformLocalizationDictionary.Слой, TypeConverter = typeof (LayersConverter))]
    [ItemPropertySerializable]
    public string LayerName { get; set; } = string.Empty;

    /// <summary> Слой </summary>
    public AcadSystemLayer Layer { get; set; }

    /// <summary> Признак печати слоя </summary>
    [PropertyOrder (203)]
    [Property(Text = PlatformLocalizationDictionary.ПризнакПечатиСлоя)]
    [ItemPropertySerializable]
    public bool IsPrintable { get; set; } = true;

    public override string ToString()
    {
        string toString;
        try
        {
            // The colour text is the defined colour name when one exists, otherwise its RGB
            // triple; for example, an unnamed pure red gives (255, 0, 0).
            string name = CwPlatform.Resolve<ICwSystemColors>().GetDefinedColorName(LayerColor);
            if (string.IsNullOrEmpty(name))
            {
                name = $"({LayerColor.R}, {LayerColor.G}, {LayerColor.B})";
            }

            toString = string.Format (OpsAddinLocalizationDictionary.ИмяСлоя__0__Цвет__1_.GetLocalizedString(), LayerName, name);
        }
        catch
        {
            // Any failure, from resolving the colour service to formatting the string, yields an
            // empty string instead of an exception.
            toString = string.Empty;
        }
        return toString;
    }
}
