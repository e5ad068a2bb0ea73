/*
 * Gives an answer the tools of a chat product: the tools and guidance of the toolset it was built
 * with, a lookup of a tool's current description, and tool calls run through a call queue. A
 * failed lookup or call is logged and replaced by a fallback: the starting toolset for a lookup,
 * or an error result with the product error text for a call. Cancellations raised while the host
 * is shutting down are not caught and reach the caller.
 */
namespace Prisarix.AgentChat.Answers;

using System;
using System.Collections.Immutable;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Prisarix.AgentChat.Conversations;
using Prisarix.AgentChat.Products;
using Prisarix.AgentChat.Sessions;

/// <summary>
/// Keeps a product connector's catalog answerable while the connector is not running.
/// </summary>
internal sealed class ProductToolSource : IToolSource
{
    private readonly IChatProduct _product;
    private readonly ProductToolset _toolset;
    private readonly Func<Task<ProductToolset>> _currentToolset;
    private readonly ProductCallQueue _calls;
    private readonly ModelTexts _texts;
    private readonly ChatHost _host;

    public ProductToolSource(
        IChatProduct product, ProductToolset toolset, Func<Task<ProductToolset>> currentToolset,
        ProductCallQueue calls, ModelTexts texts, ChatHost host)
    {
        Guard.ThrowIf.Argument.IsNull(product);
        Guard.ThrowIf.Argument.IsNull(toolset);
        Guard.ThrowIf.Argument.IsNull(currentToolset);
        Guard.ThrowIf.Argument.IsNull(calls);
        Guard.ThrowIf.Argument.IsNull(texts);
        Guard.ThrowIf.Argument.IsNull(host);

        _product = product;
        _toolset = toolset;
        _currentToolset = currentToolset;
        _calls = calls;
        _texts = texts;
        _host = host;
    }

    public string Instructions => _toolset.Instructions;

    public ImmutableArray<ToolDescription> Tools => _toolset.Tools;

    public async Task<ToolDescription?> FindCurrentAsync(string name)
    {
        Guard.ThrowIf.Argument.IsNull(name);

        // Start from the answer's toolset so a failed fetch still gives a lookup: if the fetch
        // throws, the name is matched against the tools the answer started with.
        var toolset = _toolset;
        try
        {
            toolset = await _currentToolset().ConfigureAwait(true);
        }
        catch (Exception exception) when (exception is not OperationCanceledException || !_host.Shutdown.IsCancellationRequested)
        {
            _host.Log.Write($"Describing the product tools failed, tool '{name}' is checked against the tools of the answer: {exception}");
        }

        // Matching is ordinal and case-sensitive, the first match wins, and null comes back when
        // no tool has that name.
        return toolset.Tools.FirstOrDefault(tool => string.Equals(tool.Name, name, StringComparison.Ordinal));
    }

    public async Task<ToolResult> CallAsync(ToolCall call, CancellationToken cancellationToken)
    {
        Guard.ThrowIf.Argument.IsNull(call);

        try
        {
            // The call goes through the call queue rather than straight to the product's tools.
            return await _calls.RunAsync(() => _product.Tools.CallAsync(call, _host.Shutdown)).ConfigureAwait(true);
        }
        catch (Exception exception) when (exception is not OperationCanceledException || !_host.Shutdown.IsCancellationRequested)
        {
            _host.Log.Write($"Tool '{call.Name}' failed: {exception}");
            // The failure becomes an error result instead of an exception, so the caller records
            // it like any other failed tool.
            return ToolResult.Error(_texts.ProductError);
        }
    }
}
