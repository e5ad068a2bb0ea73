using Prisarix.CAE.AiBridge.Access;
using System;
using System.Collections.Immutable;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;

namespace Prisarix.CAE.AiBridge.Channel;

/// <summary>Offers the tools one build of the component gives the AI in the evviVel bridge.</summary>
public sealed partial class BridgeToolbox : IToolTitles
{
  /// <summary>The tools by their name, built once, so a call looks a tool of the contract up without a scan.</summary>
  private readonly ConstantDictionary<string, IBridgeTool> _byName;

  /// <summary>Initializes the toolbox with the tools the build of the component gives the AI.</summary>
  /// <param name="tools">The tools, with no name given twice.</param>
  public BridgeToolbox(ImmutableArray<IBridgeTool> tools)
  {
    // A default array is rejected; an empty one gives an empty toolbox.
    Guard.ThrowIf.Argument.IsStructNotInitialized(tools.IsDefault is false, nameof(tools));

    /* A name given twice would make the tool a call finds ambiguous. */
    ConstantDictionary<string, IBridgeTool>.Builder byName =
      ConstantDictionary.CreateBuilder<string, IBridgeTool>(0);

    foreach (IBridgeTool tool in tools)
    {
      // Names compare by the dictionary's default comparer, so two names differing in case count
      // as distinct.
      if (byName.ContainsKey(tool.Name))
        throw new ArgumentException($"The tool '{tool.Name}' is given twice", nameof(tools));

      byName.Add(tool.Name, tool);
    }

    // All keeps the given order, which the dictionary does not promise.
    All = tools;
    _byName = byName.MoveToConstant();
  }

  /// <summary>The tools in the order given.</summary>
  public ImmutableArray<IBridgeTool> All { get; }

  /// <summary>Gives the title of the tool, or its name when the build offers no such tool.</summary>
  public string Of(string tool)
  {
    Guard.ThrowIf.Argument.IsNull(tool, nameof(tool));

    // An unknown name comes back as itself, so a title lookup never fails.
    return Find(tool)?.Title ?? tool;
  }
}
