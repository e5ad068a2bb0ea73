using Prisarix.AgentChat.Products;
using Prisarix.Common.Guard;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace Prisarix.AgentChat.Answers;

/// <summary>
/// Offers the product's tools to the model, together with the chat's own tool for the images attached to the
/// conversation: a call to that tool goes to it, every other call goes to the product.
/// </summary>
internal sealed class ChatTools : IProductTools
{
    private readonly IProductTools _product;
    private readonly AttachedImageTool _images;

    public ChatTools(IProductTools product, AttachedImageTool images)
    {
        Guard.ThrowIf.Argument.IsNull(product, nameof(product));
        Guard.ThrowIf.Argument.IsNull(images, nameof(images));

        _product = product;
        _images = images;
    }

    /// <inheritdoc />
    public Task<ProductToolset> DescribeAsync(CancellationToken cancellationToken) => _product.DescribeAsync(cancellationToken);

    /// <inheritdoc />
    public Task<ToolResult> CallAsync(ToolCall call, CancellationToken cancellationToken)
    {
        // The name check is ordinal, matching IsImageToolName, so a different casing goes to the
        // product.
        Guard.ThrowIf.Argument.IsNull(call, nameof(call));

        // A product tool with the same name as the chat's one is kept by AddImageTool, which then does not build this
        // router, so the product's tool is never shadowed here.
        return string.Equals(call.Name, "view_attached_image", StringComparison.Ordinal) ? _images.CallAsync(call, cancellationToken) : _product.CallAsync(call, cancellationToken);
    }
}
