using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.Json;
using System.Threading;
using System.Threading.Tasks;
using Prisarix.AgentChat.Answers;
using Prisarix.AgentChat.Conversations;
using Prisarix.AgentChat.Hosting;
using Prisarix.AgentChat.Products;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;

namespace Prisarix.AgentChat.Memory;

/// <summary>The two tools a model is given for remembering and forgetting.</summary>
/// <remarks>
/// Both edit the memory file of the scope the model names - the product's memory or the project's memory - and
/// answer from the file's current contents.
/// </remarks>
internal sealed class MemoryTools : IToolSource
{
    /// <summary>The name of the remember tool.</summary>
    public const string RememberName = "remember";
    /// <summary>The name of the forget tool.</summary>
    public const string ForgetName = "forget";
    /// <summary>
    /// Both tools share one schema: "scope" picks the key in _parts and "text" holds the fact or
    /// the words to find.
    /// </summary>
    private const string InputSchema =
        "{\"type\":\"object\",\"properties\":{\"scope\":{\"type\":\"string\",\"enum\":[\"product\",\"project\"]},\"text\":{\"type\":\"string\"}},\"required\":[\"scope\",\"text\"]}";

    private readonly ConstantDictionary<string, MemoryPart> _parts;
    private readonly MemoryTexts _texts;
    private readonly int _maxCharacters;
    private readonly IChatLog _log;

    /// <summary>Creates the source for a conversation's memory.</summary>
    public MemoryTools(ConversationMemory memory, MemoryTexts texts, int maxCharacters, IChatLog log)
    {
        Guard.ThrowIf.Argument.IsNull(memory);
        Guard.ThrowIf.Argument.IsNull(texts);
        Guard.ThrowIf.Argument.NegativeOrZero(maxCharacters);
        Guard.ThrowIf.Argument.IsNull(log);
        // Keys must match the schema's scope values exactly, since lookups compare ordinally.
        _parts = new Dictionary<string, MemoryPart>(StringComparer.Ordinal)
        {
            ["product"] = memory.Product, ["project"] = memory.Project,
        }.ToConstantDictionary(pair => pair.Key, pair => pair.Value);
        _texts = texts;
        _maxCharacters = maxCharacters;
        _log = log;
        Tools = Describe(texts);
    }

    /// <summary>Nothing - the memory tools add no instructions of their own.</summary>
    public string Instructions { get; } = string.Empty;

    /// <summary>The tools this source makes executable.</summary>
    public ImmutableArray<ToolDescription> Tools { get; }

    /// <summary>The descriptions of the two memory tools.</summary>
    public static ImmutableArray<ToolDescription> Describe(MemoryTexts texts)
    {
        Guard.ThrowIf.Argument.IsNull(texts);
        // The same annotations go to both tools.
        var annotations = new ToolAnnotations(false, false, false, false);
        return ImmutableArray.Create(
            new ToolDescription(RememberName, string.Empty, texts.RememberTool, InputSchema, annotations),
            new ToolDescription(ForgetName, string.Empty, texts.ForgetTool, InputSchema, annotations));
    }

    /// <summary>Resolves either of the two tools.</summary>
    public Task<ToolDescription?> FindCurrentAsync(string name)
    {
        Guard.ThrowIf.Argument.IsNull(name);
        // Only the two names from Describe resolve; any other name yields null.
        return Task.FromResult(Tools.FirstOrDefault(tool => string.Equals(tool.Name, name, StringComparison.Ordinal)));
    }

    /// <summary>Runs a remember or forget call on the part its scope names.</summary>
    public Task<ToolResult> CallAsync(ToolCall call, CancellationToken stop)
    {
        Guard.ThrowIf.Argument.IsNull(call);
        stop.ThrowIfCancellationRequested();

        string? scope;
        string? text;
        try
        {
            using var document = JsonDocument.Parse(call.Arguments);
            scope = document.RootElement.ValueKind == JsonValueKind.Object ? ReadString(document.RootElement, "scope") : null;
            text = document.RootElement.ValueKind == JsonValueKind.Object ? ReadString(document.RootElement, "text") : null;
        }
        catch (JsonException)
        {
            scope = text = null;
        }

        // An unknown scope or a blank text is the model's mistake, answered so it can call again.
        if (scope is null || !_parts.TryGetValue(scope, out var part) || string.IsNullOrWhiteSpace(text))
            return Task.FromResult(ToolResult.Error(_texts.BadArguments));

        try
        {
            return Task.FromResult(Change(call.Name, part, text!));
        }
        catch (Exception exception) when (exception is InstructionsUnreadableException or IOException or UnauthorizedAccessException)
        {
            _log.Write($"The {scope} memory could not be changed by '{call.Name}': {exception.Message}");
            return Task.FromResult(ToolResult.Error(_texts.Unavailable));
        }
    }

    /// <summary>The string value of a named member - null when the model sent something else or nothing.</summary>
    private static string? ReadString(JsonElement input, string name) => input.TryGetProperty(name, out var value)
        && value.ValueKind == JsonValueKind.String ? value.GetString() : null;

    /// <summary>Edits one part's file and turns the outcome into the answer the model reads.</summary>
    private ToolResult Change(string tool, MemoryPart part, string text) => tool switch
    {
        RememberName => Remember(part, text),
        ForgetName => Forget(part, text),
        _ => throw new ArgumentException($"Tool '{tool}' is not a memory tool.", nameof(tool)),
    };

    /// <summary>Saves a line of facts and says what happened.</summary>
    private ToolResult Remember(MemoryPart part, string text)
    {
        var outcome = part.Remember(text, _maxCharacters);
        if (outcome.IsSaved) return ToolResult.Success(_texts.Remembered);
        // Invariant culture keeps the numbers free of group separators, so the model reads "12000"
        // and not "12,000".
        var count = outcome.Length.ToString(CultureInfo.InvariantCulture);
        var limit = _maxCharacters.ToString(CultureInfo.InvariantCulture);
        // The count is the size the file would have had, which can exceed the limit by more than
        // the new line when the file grew by hand.
        return ToolResult.Error(TextTemplate.Fill(_texts.Full, ("count", count), ("limit", limit)));
    }

    /// <summary>Removes the line of the given words and says what happened - includes what is left to choose from when they matched none.</summary>
    private ToolResult Forget(MemoryPart part, string words)
    {
        var outcome = part.Forget(words);
        // Matches[0] is the one line removed; the answer quotes it back to the model.
        if (outcome.IsRemoved) return ToolResult.Success(TextTemplate.Fill(_texts.Forgotten, "line", outcome.Matches[0]));
        if (!outcome.Matches.IsEmpty)
        { return ToolResult.Error(TextTemplate.Fill(_texts.Ambiguous, "lines", string.Join('\n', outcome.Matches))); }
        // With no lines at all, the Empty text stands in for the list, so the model is never
        // handed an empty list.
        return ToolResult.Error(TextTemplate.Fill(_texts.NotFound, "lines", outcome.Lines.IsEmpty ? _texts.Empty : string.Join('\n', outcome.Lines)));
    }
}
