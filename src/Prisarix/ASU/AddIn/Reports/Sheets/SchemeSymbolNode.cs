using Prisarix.Acad;
using Prisarix.Acad.Objects;
using Prisarix.ASU.AddIn.Localization;
using Prisarix.Utils.Point3d;

namespace Prisarix.ASU.AddIn.Reports.Sheets;

/// <summary>
/// Обозначение схемы с ключом идентификации — то, что чертёж отличает от остального рисунка при перерисовке.
/// </summary>
[UgoType(7201, Text = AsuAddinLocalizationDictionary.ПриборСхемы, Version = Version,
    IsVisibleInUgoEditor = false)]
public sealed class SchemeSymbolNode : AcadComplex, ISchemaObject
{
    /// <summary>Версия схемы объекта.</summary>
    public const int Version = 3;
    private string _key = string.Empty;
    private string _numbers = string.Empty;

    /// <inheritdoc cref="AcadComplex(IAcadNet)"/>
    public SchemeSymbolNode(IAcadNet net) : base(net)
    {
        Guard.ThrowIf.Argument.IsNull(net);
    }

    /// <summary>Ключ обозначения; пустой — обозначение не опознано.</summary>
    [UgoProperty]
    public string Key
    {
        get => _key;
        set
        {
            Guard.ThrowIf.Argument.IsNull(value);
            _key = value;
        }
    }

    /// <summary>X места размещения в координатах рисунка.</summary>
    [UgoProperty]
    public double HomeX { get; set; }

    /// <summary>Y места размещения в координатах рисунка.</summary>
    [UgoProperty]
    public double HomeY { get; set; }

    /// <summary>Номера обозначения в записанном виде.</summary>
    [UgoProperty]
    public string Numbers
    {
        get => _numbers;
        set
        {
            Guard.ThrowIf.Argument.IsNull(value);
            _numbers = value;
        }
    }

    /// <summary>Метка узла типизированно.</summary>
    public SymbolTag Tag
    {
        // Numbers are kept as a written string and parsed back with SymbolNumbers each time Tag is
        // read.
        get => new(Key, new Point3d(HomeX, HomeY, 0.0), SymbolNumbers.Read(Numbers));
        set
        {
            // All fields of the tag are written at once, so Key, Home and Numbers stay consistent.
            Guard.ThrowIf.Argument.IsNull(value);
            Key = value.Key;
            HomeX = value.Home.X;
            HomeY = value.Home.Y;
            Numbers = SymbolNumbers.Write(value.Numbers);
        }
    }

    /// <summary>Копия теряет ключ и не считается обозначением схемы.</summary>
    public override void OnWoCopied()
    {
        // A copy would otherwise have a duplicate key and be taken for the original during redraw
        // and return home.
        Key = string.Empty;
        // Saving here makes the cleared key persist in the copy stored in the drawing.
        SaveMe();
    }
}
