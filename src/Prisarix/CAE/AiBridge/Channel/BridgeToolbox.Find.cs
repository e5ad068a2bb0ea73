namespace Prisarix.CAE.AiBridge.Channel;

public sealed partial class BridgeToolbox
{
  /// <summary>Gives the tool of the name, or null when the build offers no such tool.</summary>
  /// <param name="name">The tool's name, compared as the contract spells it (case counts).</param>
  public IBridgeTool? Find(string name)
  {
    Guard.ThrowIf.Argument.IsNull(name, nameof(name));

    return _byName.TryGetValue(name, out IBridgeTool? tool) ? tool : null;
  }
}
