using System.ComponentModel;
using Prisarix.Acad.Localization;
using Prisarix.Graphic.DrawStyles;
using Prisarix.Reflection;
using Prisarix.Studio.WPF.PropertyGrid;
using Prisarix.Utils;
using Prisarix.Utils.Reflection;

namespace Prisarix.Acad;

/// <summary> Слой системы. </summary>
[UgoType(104, Text = PlatformLocalizationDictionary.Системны_слои, Version = Version)]
public sealed class AcadSystemLayer : ISettingItem
{
    private int _colorR;
    private int _colorG;
    private int _colorB;

    /// <summary> Конструктор по умолчанию. </summary>
    public AcadSystemLayer()
    {
    }

    /// <summary> Конструктор </summary>
    /// <param name="lName">Название слоя в модели</param>
    /// <param name="lColor">Цвет слоя</param>
    public AcadSystemLayer(string lName, CwColor lColor)
    {
        LayerName = lName;
        LayerColor = lColor;
        // Layers are printable by default, and the line weight stays ByLayer.
        IsPrintable = true;
    }

    /// <summary> Конструктор </summary>
    /// <param name="lName">Название слоя в модели</param>
    /// <param name="lColor">Цвет слоя</param>
    /// <param name="isPrintable">Выводить на печать</param>
    /// <param name="lWeigh">Толщина линий</param>
    public AcadSystemLayer(string lName, CwColor lColor, bool isPrintable, LineWeigh lWeigh)
    {
        LayerName = lName;
        LayerColor = lColor;
        IsPrintable = isPrintable;
        LineWeigh = lWeigh;
    }

    /// <summary> Конструктор </summary>
    /// <param name="lName">Название слоя в модели</param>
    /// <param name="lColor">Цвет слоя</param>
    /// <param name="isPrintable">Выводить на печать</param>
    /// <param name="lWeigh">Толщина линий</param>
    public AcadSystemLayer(string lName, CwColor lColor, bool isPrintable, LineWeigh lWeigh, string categoryName,
        string descName)
    {
        LayerName = lName;
        LayerColor = lColor;
        IsPrintable = isPrintable;
        LineWeigh = lWeigh;
        CategoryName = categoryName;
        _descName = descName;
    }

    /// <summary>
    /// Only the name, colour, printing flag and line weight are copied. The category and classifier
    /// name keep their defaults, which are empty strings.
    /// </summary>
    public AcadSystemLayer(AcadSystemLayer layer)
    {
        LayerName = layer.LayerName;
        LayerColor = layer.LayerColor;
        IsPrintable = layer.IsPrintable;
        LineWeigh = layer.LineWeigh;
    }

    private string _name = string.Empty;
    /// <summary> Название слоя в модели </summary>
    [UgoProperty]
    [ColumnInfo(Name = nameof(LayerName), Text = PlatformLocalizationDictionary.Имя_слоя, ColumnNumber = 1, Editor = typeof(CorrectNamesEditor))]
    [Property(Text = CadToolwareLocalizationDictionary._1_ИмяСлоя, TypeConverter = typeof(LayersConverter))]
    public string LayerName
    {
        get => _name;
        // Whitespace around the name is trimmed, so " A1 " is stored as "A1".
        set => _name = value?.Trim();
    }

    [UgoProperty]
    public int ColorR
    {
        // The value is read back from LayerColor, not from the backing field, so after the byte
        // cut 300 reads back as 44.
        get => LayerColor.R;
        set
        {
            // The component is cut to a byte, so 256 becomes 0 and 300 becomes 44. The other two
            // components are taken from the current LayerColor.
            _colorR = value;
            LayerColor = new CwColor((byte)_colorR, (byte)LayerColor.G, (byte)LayerColor.B);
        }
    }

    [UgoProperty]
    public int ColorG
    {
        get => LayerColor.G;
        set
        {
            _colorG = value;
            LayerColor = new CwColor((byte)LayerColor.R, (byte)_colorG, (byte)LayerColor.B);
        }
    }

    [UgoProperty]
    public int ColorB
    {
        get => LayerColor.B;
        set
        {
            _colorB = value;
            LayerColor = new CwColor((byte)LayerColor.R, (byte)LayerColor.G, (byte)_colorB);
        }
    }

    /// <summary> Цвет слоя </summary>
    [ColumnInfo(Name = nameof(LayerColor), Text = PlatformLocalizationDictionary.Цвет, ColumnNumber = 2)]
    [Property(Text = CadToolwareLocalizationDictionary._2_Цвет)]
    public CwColor LayerColor { get; set; }

    /// <summary> Выводить на печать </summary>
    [UgoProperty]
    [ColumnInfo(Name = nameof(IsPrintable), Text = PlatformLocalizationDictionary.Выводить_на_печать, ColumnNumber = 3)]
    [Property(Text = CadToolwareLocalizationDictionary._3_ВыводитьНаПечать)]
    public bool IsPrintable { get; set; } = true;

    /// <summary> Толщина линий </summary>
    [UgoProperty]
    [ColumnInfo(Name = nameof(LineWeigh), Text = PlatformLocalizationDictionary.Толщина_линий, ColumnNumber = 4)]
    [Property(Text = CadToolwareLocalizationDictionary._4_ТолщинаЛиний)]
    public LineWeigh LineWeigh { get; set; } = LineWeigh.ByLayer;

    /// <summary>
    /// False for a system layer whose record the user may not change (its colour is fixed by the
    /// module that adds it). Not stored in the settings file: the module sets it each time it adds
    /// the layer.
    /// </summary>
    public bool IsEditable { get; set; } = true;

    /// <summary> Название категории объектов, в которую входит слой. </summary>
    [ColumnInfo(Name = nameof(CategoryName), Text = "Name", ColumnNumber = 5,
        ReadOnly = true, Visible = false)]
    public string CategoryName { get; set; } = string.Empty;

    private string _descName = string.Empty;

    /// <summary> Название слоя в классификаторе </summary>
    [ColumnInfo(Name = nameof(DescName), Text = PlatformLocalizationDictionary.NameOfKlassificator, ColumnNumber = 0,
        ReadOnly = true)]
    public string DescName
    {
        get => _descName;
        // The setter ignores assignments, so the classifier name can only come from the
        // six-argument constructor.
        set { }
    }

    /// <summary> Версия сериализации. </summary>
    public const int Version = 0;

    /// <summary> Представление в строку </summary>
    public override string ToString()
    {
        return LayerName;
    }

    /// <summary> Описание </summary>
    public string SettingName => CategoryName;
}
