using Prisarix.Common.Guard;

namespace Prisarix.AgentChat.Answers;

/// <summary>
/// Joins the permanent chat instructions with the catalog text a product adds to the answer.
/// </summary>
internal static class ChatInstructions {
    /// <summary>
    /// Returns the chat instructions alone when the product contributes none, otherwise both.
    /// </summary>
    public static string Compose(string chatInstructions, string productInstructions) {
        ThrowIf.Argument.IsNull(chatInstructions, nameof(chatInstructions));
        ThrowIf.Argument.IsNull(productInstructions, nameof(productInstructions));
        // Whitespace-only product text counts as none, so no trailing blank paragraph is added.
        if (string.IsNullOrWhiteSpace(productInstructions)) {
            return chatInstructions;
        }
        return chatInstructions + "\n\n" + productInstructions;
    }
}
