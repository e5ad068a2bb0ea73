namespace Prisarix.Heating.Nets.HeatingInput;

/// <summary>
/// The connection points of a heating boiler's symbol: the return pipe comes in at the input, the feed
/// pipe leaves at the output.
/// </summary>
internal enum OutputIndexes
{
    /// <summary>The return pipe's point.</summary>
    Input = 0,

    /// <summary>The feed pipe's point.</summary>
    Output = 1
}
