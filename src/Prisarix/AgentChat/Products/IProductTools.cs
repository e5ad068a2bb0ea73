namespace Prisarix.AgentChat.Products;

using System.Threading;
using System.Threading.Tasks;

/// <summary>
/// The tools a product offers to the model.
/// </summary>
public interface IProductTools
{
    /// <summary>
    /// Describes the product's tools and the instructions that go with them.
    /// </summary>
    /// <param name="cancellationToken">Cancels the description.</param>
    /// <returns>The product's toolset.</returns>
    Task<ProductToolset> DescribeAsync(CancellationToken cancellationToken);

    /// <summary>
    /// Runs one call of a tool.
    /// </summary>
    /// <param name="call">The call the model asked for.</param>
    /// <param name="cancellationToken">Cancels the call.</param>
    /// <returns>What the tool gave back; <see cref="ToolResultKind.Busy"/> when it cannot run now and the call is to be tried again.</returns>
    Task<ToolResult> CallAsync(ToolCall call, CancellationToken cancellationToken);
}
