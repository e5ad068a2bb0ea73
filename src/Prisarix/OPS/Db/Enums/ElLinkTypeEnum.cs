namespace Prisarix.OPS.Db.Enums;

/// <summary>
/// Kind of electrical supply a power socket gives or takes.
/// </summary>
public enum ElLinkTypeEnum
{
    Alternative,
    Direct,
    DoubleTerminal,
    Input,
    InputOutput,
    Jumper,
    Link,
    LoadResistance,
    Negative,
    Output,
    Positive,
    RELAY,
    SPECIAL,
    SwitchSlave,
    TransformerSubstation
}
