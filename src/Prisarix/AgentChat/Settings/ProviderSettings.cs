using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using System.Text.Json.Serialization;
using System.Text.RegularExpressions;
using Prisarix.Common.Guard;

namespace Prisarix.AgentChat.Settings;

/// <summary>
/// Represents settings of a language model provider: connection details, available models and, for
/// the hosts with dynamic workspace models, a model address prefix.
/// </summary>
internal sealed record ProviderSettings
{
    private readonly Uri? _authAddress;
    private readonly int? _maxRequestImages;

    /// <summary>
    /// The capture group has no braces inside, so nested braces never match and "{}" matches with
    /// an empty field name. Split keeps this group, so the field names land at the odd indices of
    /// the result.
    /// </summary>
    private static readonly Regex Placeholder = new(@"\{([^{}]*)\}", RegexOptions.CultureInvariant);

    /// <summary>
    /// Initializes a new instance of the <see cref="ProviderSettings"/> record.
    /// </summary>
    /// <param name="id">The identifier of the provider, unique within a host integration.</param>
    /// <param name="api">The API used to communicate with the models.</param>
    /// <param name="baseAddress">The base address of the models.</param>
    /// <param name="models">The models.</param>
    /// <param name="modelPrefix">The base address of a model with placeholder fields, or <c>null</c>.</param>
    /// <param name="fields">The fields used by the provider.</param>
    /// <param name="keyRequired">Determine whether an API key must be provided for the provider.</param>
    /// <param name="omitEffortNone">
    /// <c>true</c> if the effort <c>none</c> should not be send to the API - it is not supported by standard
    /// OpenAI compatible endpoints; <c>false</c> if it should be send as is.
    /// </param>
    /// <exception cref="ArgumentNullException">
    /// <paramref name="id"/>, <paramref name="baseAddress"/> or <paramref name="models"/> is <c>null</c>,
    /// one of the models is a null reference.
    /// </exception>
    /// <exception cref="ArgumentException">
    /// <paramref name="id"/> contains characters other than lowercase alphanumeric ones, <c>-</c> or <c>_</c>,
    /// <paramref name="baseAddress"/> is not an absolute http or https address, one of the fields is a null
    /// reference, two of the fields have the same identifier or the prefix uses a field that is not declared.
    /// </exception>
    public ProviderSettings(
        string id,
        ProviderApi api,
        Uri baseAddress,
        ImmutableArray<ModelSettings> models,
        string? modelPrefix = null,
        ImmutableArray<ProviderField> fields = default,
        bool? keyRequired = null,
        bool omitEffortNone = false)
    {
        ThrowIf.Argument.IsNull(id);
        ThrowIf.Argument.IsNull(baseAddress);
        // A default ImmutableArray is rejected here, while an empty one is allowed.
        ThrowIf.Argument.IsStructNotInitialized(!models.IsDefault, nameof(models));

        ThrowIfInvalidId(id, nameof(id));

        if (!IsValidBaseAddress(baseAddress))
        {
            throw new ArgumentException(
                $"The base address of provider '{id}' must be an absolute http or https address.",
                nameof(baseAddress));
        }

        foreach (var model in models)
        {
            // Every model is checked before any field, so a null model reports the models
            // parameter first.
            ThrowIf.Argument.IsNull(model, nameof(models));
        }

        // An empty prefix becomes null, so it is left out of the JSON output and compares equal to
        // no prefix.
        modelPrefix = string.IsNullOrEmpty(modelPrefix) ? null : modelPrefix;
        // A default array becomes empty, so Fields is never default and its Length and enumeration
        // are always usable.
        fields = fields.IsDefault ? ImmutableArray<ProviderField>.Empty : fields;

        // This runs after the prefix is normalised, so an empty prefix is not checked for
        // placeholders.
        ThrowIfInvalidFields(id, modelPrefix, fields);

        Id = id;
        Api = api;
        BaseAddress = baseAddress;
        Models = models;
        ModelPrefix = modelPrefix;
        Fields = fields;
        KeyRequired = keyRequired;
        OmitEffortNone = omitEffortNone;
    }

    /// <summary>
    /// Gets the identifier of the provider, unique within a host integration.
    /// </summary>
    public string Id { get; }

    /// <summary>
    /// Gets the API used to communicate with the models.
    /// </summary>
    public ProviderApi Api { get; }

    /// <summary>
    /// Gets the base address of the models.
    /// </summary>
    public Uri BaseAddress { get; }

    /// <summary>
    /// Gets the models.
    /// </summary>
    public ImmutableArray<ModelSettings> Models { get; }

    /// <summary>
    /// Gets the base address of a model with placeholder fields (<c>{name}</c>), overriding the
    /// <see cref="BaseAddress"/>, or <c>null</c> if the provider has no placeholder addresses.
    /// </summary>
    [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
    public string? ModelPrefix { get; }

    /// <summary>
    /// Gets the fields used by the provider.
    /// </summary>
    public ImmutableArray<ProviderField> Fields { get; }

    /// <summary>
    /// Gets a value determining whether an API key must be provided for the provider; <c>true</c> if it must
    /// be provided, <c>false</c> if not and a host may assume a default key, <c>null</c> if the host decides.
    /// </summary>
    [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
    public bool? KeyRequired { get; }

    /// <summary>
    /// Gets a value determining whether the effort <c>none</c> should not be send to the API - it is not
    /// supported by standard OpenAI compatible endpoints; <c>false</c> if it should be send as is.
    /// </summary>
    [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
    public bool OmitEffortNone { get; }

    /// <summary>
    /// Gets the address of the host which provides the API key, or <c>null</c> if signing in is neither required,
    /// nor supported.
    /// </summary>
    /// <remarks>
    /// Applications direct users to this address when no key is configured.
    /// Exactly what <i>provides the API key</i> means is chosen by each application - the expected one for
    /// OpenAI is <c>https://platform.openai.com/api-keys</c>.
    /// </remarks>
    /// <exception cref="ArgumentException">The value is not <c>null</c>, nor an absolute http or https address.</exception>
    [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
    public Uri? AuthAddress
    {
        get => _authAddress;
        init
        {
            // Init accessors run after the constructor, so Id is already set for the message.
            if (value is not null && !IsValidBaseAddress(value))
            {
                throw new ArgumentException(
                    $"The sign-in address of provider '{Id}' must be an absolute http or https address.",
                    nameof(value));
            }

            _authAddress = value;
        }
    }

    /// <summary>
    /// Gets the maximum number of images which may be send with a single request to the API, or <c>null</c> if
    /// it is unknown and not limited by the API.
    /// </summary>
    [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
    public int? MaxRequestImages
    {
        get => _maxRequestImages;
        init
        {
            // Null means no limit. A value that is present must be at least 1.
            if (value.HasValue)
            {
                ThrowIf.Argument.NegativeOrZero(value.GetValueOrDefault(), nameof(value));
            }

            _maxRequestImages = value;
        }
    }

    /// <summary>
    /// Gets the model address prefix with the placeholders (<c>{name}</c>) replaced with their values,
    /// or <c>null</c> if the provider has no model address prefix.
    /// </summary>
    /// <param name="valueOf">Gets the value of a field; passed the identifier of the field.</param>
    /// <exception cref="ArgumentNullException"><paramref name="valueOf"/> is <c>null</c>.</exception>
    public string? ExpandModelPrefix(Func<string, string> valueOf)
    {
        ThrowIf.Argument.IsNull(valueOf);

        // Field values are inserted as given, without escaping.
        return ModelPrefix is null
            ? null
            : Placeholder.Replace(ModelPrefix, match => valueOf(match.Groups[1].Value));
    }

    /// <summary>
    /// Gets the value of a field out of the model address prefix of the specified model address, or <c>null</c>
    /// if the model address prefix is not used, the model address is not related to the provider or the field
    /// is not in the model address prefix.
    /// </summary>
    /// <param name="modelPrefix">The model address prefix of a model.</param>
    /// <param name="fieldId">The identifier of the field.</param>
    public string? FindFieldInPrefix(string modelPrefix, string fieldId)
    {
        ThrowIf.Argument.IsNull(modelPrefix);
        ThrowIf.Argument.IsNull(fieldId);

        // An address that still holds placeholders has not been expanded, so there is no value to
        // read from it.
        if (ModelPrefix is null || Placeholder.IsMatch(modelPrefix))
        {
            return null;
        }

        var parts = Placeholder.Split(ModelPrefix);
        var fieldAt = Enumerable.Range(0, parts.Length)
            .FirstOrDefault(index => index % 2 == 1 && string.Equals(parts[index], fieldId, StringComparison.Ordinal));

        // Index 0 is always literal text, so 0 can only come from FirstOrDefault finding no
        // matching field name.
        if (fieldAt == 0)
        {
            return null;
        }

        var pattern = string.Concat(parts
            .Select((part, index) => index % 2 == 0
                ? Regex.Escape(part)
                : index == fieldAt
                    ? @"(?<value>.+?)"
                    : ".+?"));

        // The anchors make the whole address fit the template, so an address of another provider
        // gives null rather than a partial value.
        var match = Regex.Match(modelPrefix, "^" + pattern + "$", RegexOptions.CultureInvariant);

        return match.Success ? match.Groups["value"].Value : null;
    }

    /// <summary>
    /// Gets an instance based on this instance with the specified models.
    /// </summary>
    /// <param name="models">The models.</param>
    internal ProviderSettings WithModels(ImmutableArray<ModelSettings> models)
    {
        ThrowIf.Argument.IsStructNotInitialized(!models.IsDefault, nameof(models));

        // The constructor validation runs again for the new models. The init-only properties are
        // not constructor parameters, so they must be copied here or they would be lost.
        return new ProviderSettings(Id, Api, BaseAddress, models, ModelPrefix, Fields, KeyRequired, OmitEffortNone)
        {
            AuthAddress = AuthAddress,
            MaxRequestImages = MaxRequestImages
        };
    }

    /// <summary>
    /// Gets the effort to be used in a request for a specific model.
    /// </summary>
    /// <param name="effort">The effort.</param>
    internal string? EffortForRequest(string? effort)
    {
        // The comparison is ordinal, so only the exact lowercase "none" is dropped. Every other
        // value, including null, passes through unchanged.
        return OmitEffortNone && string.Equals(effort, "none", StringComparison.Ordinal) ? null : effort;
    }

    /// <summary>
    /// Gets a model by its identifier.
    /// </summary>
    /// <param name="modelId">The model identifier.</param>
    /// <returns>The model or <c>null</c> if the provider does not contain a model with the specified identifier.</returns>
    /// <exception cref="System.ArgumentNullException"><paramref name="modelId"/> is <c>null</c></exception>
    public ModelSettings? FindModel(string modelId)
    {
        ThrowIf.Argument.IsNull(modelId);

        // The first model with this identifier wins if several share it.
        return Models.FirstOrDefault(model => string.Equals(model.Id, modelId, StringComparison.Ordinal));
    }

    /// <inheritdoc/>
    public bool Equals(ProviderSettings? other)
    {
        // The arrays are compared by their items, because ImmutableArray equality alone compares
        // only the underlying array references. Two settings loaded separately with the same
        // models are then equal.
        return other is not null
            && string.Equals(Id, other.Id, StringComparison.Ordinal)
            && Api == other.Api
            && BaseAddress == other.BaseAddress
            && Models.SequenceEqual(other.Models)
            && string.Equals(ModelPrefix, other.ModelPrefix, StringComparison.Ordinal)
            && Fields.SequenceEqual(other.Fields)
            && KeyRequired == other.KeyRequired
            && OmitEffortNone == other.OmitEffortNone
            && AuthAddress == other.AuthAddress
            && MaxRequestImages == other.MaxRequestImages;
    }

    /// <inheritdoc/>
    public override int GetHashCode()
    {
        var hashCode = new HashCode();
        hashCode.Add(Id, StringComparer.Ordinal);
        hashCode.Add(Api);
        hashCode.Add(BaseAddress);
        // Only the lengths of the arrays are hashed. Equal sequences have equal lengths, so the
        // hash stays consistent with Equals without hashing the items.
        hashCode.Add(Models.Length);
        // Null and the empty string hash alike. This is harmless because the constructor never
        // stores an empty prefix.
        hashCode.Add(ModelPrefix ?? "", StringComparer.Ordinal);
        hashCode.Add(Fields.Length);
        hashCode.Add(KeyRequired);
        hashCode.Add(OmitEffortNone);
        hashCode.Add(AuthAddress);
        hashCode.Add(MaxRequestImages);
        return hashCode.ToHashCode();
    }

    /// <summary>
    /// Determine whether the specified string may be used as an identifeir of a provider -
    /// whether it contains only lowercase alphanumeric characters, <c>-</c> or <c>_</c>.
    /// </summary>
    /// <param name="id">The identifeir to test.</param>
    /// <exception cref="ArgumentNullException"><paramref name="id"/> is <c>null</c></exception>
    public static bool IsValidId(string id)
    {
        ThrowIf.Argument.IsNull(id);

        // An empty identifier is rejected. Only ASCII letters and digits pass, so other Unicode
        // lowercase letters fail.
        return id.Length > 0 && id.All(character => character is
            (>= 'a' and <= 'z') or (>= '0' and <= '9') or '-' or '_');
    }

    /// <summary>
    /// Determine whether the specified address may be used as a base address of models - it is an absolute
    /// http or https address.
    /// </summary>
    /// <param name="address">The address to test.</param>
    /// <exception cref="ArgumentNullException"><paramref name="address"/> is <c>null</c></exception>
    public static bool IsValidBaseAddress(Uri address)
    {
        ThrowIf.Argument.IsNull(address);

        return address.IsAbsoluteUri
            && (string.Equals(address.Scheme, Uri.UriSchemeHttps, StringComparison.Ordinal)
                || string.Equals(address.Scheme, Uri.UriSchemeHttp, StringComparison.Ordinal));
    }

    internal static void ThrowIfInvalidId(string id, string parameterName)
    {
        ThrowIf.Argument.IsNull(id);
        ThrowIf.Argument.IsNull(parameterName);

        if (!IsValidId(id))
        {
            throw new ArgumentException($"Provider id '{id}' must match ^[a-z0-9_-]+$.", parameterName);
        }
    }

    private static void ThrowIfInvalidFields(string id, string? modelPrefix, ImmutableArray<ProviderField> fields)
    {
        var ids = new HashSet<string>(StringComparer.Ordinal);

        foreach (var field in fields)
        {
            ThrowIf.Argument.IsNull(field, nameof(fields));

            // Field names must be unique under ordinal comparison. The placeholder check below
            // relies on this set holding every declared field.
            if (!ids.Add(field.Id))
            {
                throw new ArgumentException(
                    $"Field '{field.Id}' of provider '{id}' is declared more than once.",
                    nameof(fields));
            }
        }

        if (modelPrefix is null)
        {
            return;
        }

        // Each placeholder must name a declared field, so ExpandModelPrefix only ever asks valueOf
        // for known identifiers.
        foreach (Match match in Placeholder.Matches(modelPrefix))
        {
            if (!ids.Contains(match.Groups[1].Value))
            {
                throw new ArgumentException(
                    $"The model prefix of provider '{id}' uses field '{match.Groups[1].Value}' that the provider " +
                    $"does not declare.",
                    nameof(modelPrefix));
            }
        }
    }
}
