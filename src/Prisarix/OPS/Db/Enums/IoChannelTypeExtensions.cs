namespace Prisarix.OPS.Db.Enums;

/// <summary>
/// Names of the input/output channels as the schemes and signal lists write them.
/// </summary>
public static class IoChannelTypeExtensions
{
    /// <summary>
    /// Designation of the channel of the kind <paramref name="type"/> whose train serves the purpose
    /// <paramref name="purpose"/>: a train that carries all values of its signal gives an analog channel
    /// ("A"), any other a discrete one ("D"); the letter of the direction follows ("I" for an input,
    /// "O" for an output). An analog channel is always an input ("AI"); no channel gives an empty name.
    /// </summary>
    /// <param name="type">Kind of the channel.</param>
    /// <param name="purpose">Purpose of the train the channel is on.</param>
    public static string ChannelName(this IoChannelType type, OpsTrainPurpose purpose)
    {
        switch (type)
        {
            case IoChannelType.ANALOG:
                return "AI";
            case IoChannelType.Input:
                return (purpose == OpsTrainPurpose.All ? "A" : "D") + "I";
            case IoChannelType.Output:
                return (purpose == OpsTrainPurpose.All ? "A" : "D") + "O";
            default:
                return string.Empty;
        }
    }
}
