namespace Prisarix.AgentChat.Answers;

using System;
using System.Collections.Immutable;
using System.Linq;
using System.Threading.Tasks;
using Prisarix.AgentChat.Memory;
using Prisarix.AgentChat.Products;
using Prisarix.AgentChat.Search;
using Prisarix.AgentChat.Settings;

/// <summary>
/// The catalog of product-provided and ready-made chat tools shown in the by-tool
/// filter, with the problems of the product toolset the catalog could not describe.
/// </summary>
internal sealed class ToolCatalog
{
    private readonly IChatProduct _product;
    private readonly ProductToolsetCache _toolsets;
    private readonly ChatConfiguration _configuration;

    public ToolCatalog(IChatProduct product, ProductToolsetCache toolsets, ChatConfiguration configuration)
    {
        Guard.ThrowIf.Argument.IsNull(product);
        Guard.ThrowIf.Argument.IsNull(toolsets);
        Guard.ThrowIf.Argument.IsNull(configuration);

        _product = product;
        _toolsets = toolsets;
        _configuration = configuration;
    }

    /// <summary>
    /// Occurs when the product toolset or its availability changed.
    /// </summary>
    public event EventHandler Changed
    {
        add => _toolsets.Changed += value;
        remove => _toolsets.Changed -= value;
    }

    /// <summary>
    /// The product and ready-made chat tools offered now with their guidance.
    /// </summary>
    /// <returns>The catalog contents.</returns>
    public async Task<ToolCatalogContents> DescribeAsync()
    {
        // The toolset comes from the cache, so the catalog reflects the toolset the cache holds
        // now.
        var toolset = await _toolsets.GetAsync().ConfigureAwait(true);
        var texts = _configuration.Current.Texts;
        // Ordinal, as in the toolbox, so only an exact name match counts as a clash.
        var productNames = toolset.Tools.Select(tool => tool.Name).ToHashSet(StringComparer.Ordinal);
        // A chat tool whose name a product tool already takes is left out, as the product tool
        // owns that name.
        var chatTools = AttachedImageTool.Describe(texts.AttachedImages)
            .AddRange(MemoryTools.Describe(texts.Memory))
            .AddRange(SearchTools.Describe(texts.Search))
            .Where(tool => !productNames.Contains(tool.Name))
            .ToImmutableArray();

        // Chat guidance and the product's guidance are composed here; the problems are those the
        // toolset reports for itself.
        return new ToolCatalogContents(
            _product.Title, toolset.Tools, chatTools, ChatInstructions.Compose(texts.Instructions, toolset.Instructions), toolset.FindProblems());
    }
}
