using Prisarix.Acad;
using Prisarix.Extensions;
using Prisarix.PipingDB.Localization;
using Prisarix.Reflection;
using static Prisarix.PipingDB.Localization.PipingDBLocalizationDictionary;

namespace Prisarix.Piping.Common.Fixture;

/// <summary> Конструктив счетчика воды </summary>
[UgoType(Text = КонструктивСчетчикаВоды, Version = Version)]
public class WaterMeterDesign
{
    #region  Fields

    /// <summary>
    /// Version of this specification record's own stored layout, separate from the fixture
    /// versions.
    /// </summary>
    public const int Version = 2;

    #endregion

    #region  Properties

    /// <summary> Ду </summary>
    [Acad.UgoProperty]
    [Property(Text = ДУ)]
    public double Diameter { get; set; }

    /// <summary> Минимальный расход (л/ч) </summary>
    [Acad.UgoProperty]
    [Property(Text = МинимальныйРасход_л_ч_)]
    public double MinDischarge { get; set; }

    /// <summary> Эксплуатационный расходе </summary>
    [Acad.UgoProperty]
    [Property(Text = ЭксплуатационныйРасход)]
    public double OperDischarge { get; set; }

    /// <summary> Максимальный расход </summary>
    [Acad.UgoProperty]
    [Property(Text = МаксимальныйРасходе)]
    public double MaxDischarge { get; set; }

    /// <summary> Порог чувствительности </summary>
    [Acad.UgoProperty]
    [Property(Text = ПорогЧувствительностиДляДозатора)]
    public double SensitivityThreshold { get; set; }

    /// <summary> Максимальный Объем </summary>
    [Acad.UgoProperty]
    [Property(Text = МаксимальныйОбъем)]
    public double MaxVolume { get; set; }

    /// <summary> Гидравлическое сопротивление метра </summary>
    [Acad.UgoProperty]
    [Property(Text = ГидравлическоеСопротивлениеМетра)]
    public double HydraulicResist { get; set; }

    #endregion

    #region Redefined public methods

    /// <summary>
    /// Only the nominal diameter is shown as text, so two specifications with the same diameter
    /// look alike in lists.
    /// </summary>
    public override string ToString() => DoubleParser.ToString(Diameter, null);

    #endregion
}
