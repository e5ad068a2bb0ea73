using Prisarix.Studio.Attributes;

namespace Prisarix.ObjectLib.ASU.Db.Marking;

/// <summary>
/// The letter codes the marking masks put into designations, one for each kind of element and device. The codes are
/// settings of the project; each starts with its usual value.
/// </summary>
public sealed class AsuLetterCodes
{
    /// <summary>The code of a system.</summary>
    [Serialize]
    public string System { get; set; } = "С";

    /// <summary>The code of a territorial block.</summary>
    [Serialize]
    public string TerritorialBlock { get; set; } = "ТБ";

    /// <summary>The code of a functional subsystem.</summary>
    [Serialize]
    public string FunctionalSubsystem { get; set; } = "ФП";

    /// <summary>The code of a cabinet.</summary>
    [Serialize]
    public string Cabinet { get; set; } = "ШУ";

    /// <summary>The code of a device standing in a cabinet.</summary>
    [Serialize]
    public string CabinetDevice { get; set; } = "A";

    /// <summary>The code of a node.</summary>
    [Serialize]
    public string Node { get; set; } = "УЗ";

    /// <summary>The suffix of an inline sensor: its sensing element.</summary>
    [Serialize]
    public string SensingElement { get; set; } = "E";

    /// <summary>The code of a temperature sensor.</summary>
    [Serialize]
    public string Temperature { get; set; } = "BT";

    /// <summary>The code of a pressure sensor.</summary>
    [Serialize]
    public string Pressure { get; set; } = "BP";

    /// <summary>The code of a flow sensor.</summary>
    [Serialize]
    public string Flow { get; set; } = "BF";

    /// <summary>The code of a level sensor.</summary>
    [Serialize]
    public string Level { get; set; } = "BL";

    /// <summary>The code of a analyzer.</summary>
    [Serialize]
    public string Analyzer { get; set; } = "BQ";

    /// <summary>The code of a displacement sensor.</summary>
    [Serialize]
    public string Displacement { get; set; } = "BG";

    /// <summary>The code of a position sensor.</summary>
    [Serialize]
    public string Position { get; set; } = "BG";

    /// <summary>The code of a weight sensor.</summary>
    [Serialize]
    public string Weight { get; set; } = "BW";

    /// <summary>The code of a other sensor.</summary>
    [Serialize]
    public string OtherSensor { get; set; } = "B";

    /// <summary>The code of a temperature switch.</summary>
    [Serialize]
    public string TemperatureSwitch { get; set; } = "ST";

    /// <summary>The code of a pressure switch.</summary>
    [Serialize]
    public string PressureSwitch { get; set; } = "SP";

    /// <summary>The code of a differential pressure switch.</summary>
    [Serialize]
    public string DifferentialPressureSwitch { get; set; } = "SPD";

    /// <summary>The code of a flow switch.</summary>
    [Serialize]
    public string FlowSwitch { get; set; } = "SF";

    /// <summary>The code of a level switch.</summary>
    [Serialize]
    public string LevelSwitch { get; set; } = "SL";

    /// <summary>The code of a other switching device.</summary>
    [Serialize]
    public string OtherSwitching { get; set; } = "S";

    /// <summary>The code of a intermediate relay.</summary>
    [Serialize]
    public string IntermediateRelay { get; set; } = "KL";

    /// <summary>The code of a time relay.</summary>
    [Serialize]
    public string TimeRelay { get; set; } = "KT";

    /// <summary>The code of a contactor.</summary>
    [Serialize]
    public string Contactor { get; set; } = "KM";

    /// <summary>The code of a actuator.</summary>
    [Serialize]
    public string Actuator { get; set; } = "M";
}
