/*
 * Holds the per-client settings that the request writer reads, checked once at construction: the
 * model id is required, the token limit is guarded, and the prefix and effort may be null.
 */
using Prisarix.AgentChat.Conversations;

namespace Prisarix.AgentChat.Models.OpenAi;

internal sealed record OpenAiModelOptions
{
    private readonly ModelId _model;
    private readonly int _maxOutputTokens;
    private readonly string? _effort;
    private readonly string? _modelPrefix;

    public OpenAiModelOptions(ModelId model, string? modelPrefix, int maxOutputTokens, string? effort)
    {
        Guard.ThrowIf.Argument.IsNull(model);
        Guard.ThrowIf.Argument.NegativeOrZero(maxOutputTokens);

        _model = model;
        _modelPrefix = modelPrefix;
        _maxOutputTokens = maxOutputTokens;
        _effort = effort;
    }

    public ModelId Model => _model;

    /// <summary>
    /// Concatenation treats a null prefix as empty: prefix "p/" with model "m" gives "p/m", and no
    /// prefix gives "m".
    /// </summary>
    public string RequestModel => ModelPrefix + Model.Model;

    public int MaxOutputTokens => _maxOutputTokens;

    public string? Effort => _effort;

    private string? ModelPrefix => _modelPrefix;
}
