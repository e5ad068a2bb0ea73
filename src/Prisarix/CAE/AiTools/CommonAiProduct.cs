using System.Collections.Immutable;
using Prisarix.CAE.AiBridge;
using Prisarix.CAE.AiBridge.Contract;
using Prisarix.CAE.AiChat;
using Prisarix.CAE.AiTools.Contract;
using Prisarix.CAE.AiTools.Localization;
using Prisarix.Studio.Utils;

namespace Prisarix.CAE.AiTools;

/// <summary>
/// A product whose AI agent has only the project-wide tools: it speaks the common contract and is
/// served by the common relay, started with the product's name after <see cref="CommonBridge.ProductArgument"/>.
/// </summary>
public abstract class CommonAiProduct : AiProduct<AiToolsLocalizationDictionary>
{
    /// <param name="name">The product's short name (letters and digits), part of every name the bridge derives.</param>
    /// <param name="application">Title of the running program.</param>
    /// <param name="common">The project-wide tools.</param>
    protected CommonAiProduct(string name, IApplicationInformation application, ICommonTools common)
        : base(
            Product(Required(name, nameof(name)), Required(application, nameof(application))),
            new ProductRelay(CommonBridge.Relay, ImmutableArray.Create(CommonBridge.ProductArgument, name)),
            Required(common, nameof(common)).Toolset,
            common.Hints)
    {
    }

    /// <summary>
    /// The bridge product of the common contract; the program's title is what the user reads, its
    /// short name when the program gives none.
    /// </summary>
    private static BridgeProduct Product(string name, IApplicationInformation application) =>
        new(name, string.IsNullOrWhiteSpace(application.ApplicationName) ? name : application.ApplicationName, CommonBridge.Contract);
}
