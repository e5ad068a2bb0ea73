namespace Prisarix.AgentChat.Settings;

using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using Prisarix.AgentChat.Answers;
using Prisarix.AgentChat.Attachments;
using Prisarix.AgentChat.Compaction;
using Prisarix.AgentChat.Conversations;
using Prisarix.AgentChat.Memory;
using Prisarix.AgentChat.Search;


/// <summary>
/// Всё, на что настраивается приложение: провайдеры, выбранная модель, лимиты, ввод файлов и поиск.
/// </summary>
internal sealed record ChatSettings
{
    private readonly ModelId _selectedModel;
    private readonly ImmutableArray<ProviderSettings> _providers;
    private readonly AnswerLimits _limits;
    private readonly CompactionOptions _compaction;
    private readonly AttachmentOptions _attachments;
    private readonly MemoryOptions _memory;
    private readonly SearchOptions _search;
    private readonly ModelTexts _texts;
    private readonly ImmutableArray<FieldValue> _fieldValues;
    private readonly ImmutableArray<EffortChoice> _effortChoices;
    private readonly bool _developerMode;

    /// <summary>
    /// Creates the settings; the providers are checked to be not equal and the field values are
    /// taken as an empty sequence in case of <see langword="default"/>.
    /// </summary>
    /// <remarks>
    /// <paramref name="texts"/> are what the settings show to the user among the common texts of the
    /// providers of the same API.
    /// </remarks>
    /// <exception cref="ArgumentNullException">
    /// <paramref name="selectedModel"/>, <paramref name="providers"/> or a provider is
    /// <see langword="null"/>.
    /// </exception>
    /// <exception cref="ArgumentException">
    /// Two providers have the same <see cref="ProviderSettings.Id"/> or
    /// <paramref name="fieldValues"/> has two values of the same field of the same provider.
    /// </exception>
    public ChatSettings(
        ModelId selectedModel,
        ImmutableArray<ProviderSettings> providers,
        AnswerLimits limits,
        CompactionOptions compaction,
        AttachmentOptions attachments,
        MemoryOptions memory,
        SearchOptions search,
        ModelTexts texts,
        ImmutableArray<FieldValue> fieldValues,
        ImmutableArray<EffortChoice> effortChoices,
        bool developerMode)
    {
        Guard.ThrowIf.Argument.IsNull(selectedModel);
        // ImmutableArray is a struct, so a default value is checked instead of null; an empty
        // array of providers is allowed.
        Guard.ThrowIf.Argument.IsStructNotInitialized(!providers.IsDefault, nameof(providers));
        Guard.ThrowIf.Argument.IsNull(limits);
        Guard.ThrowIf.Argument.IsNull(compaction);
        Guard.ThrowIf.Argument.IsNull(attachments);
        Guard.ThrowIf.Argument.IsNull(memory);
        Guard.ThrowIf.Argument.IsNull(search);
        Guard.ThrowIf.Argument.IsNull(texts);

        // Provider ids are compared ordinally, so ids differing only in case count as different
        // providers.
        var ids = new HashSet<string>(StringComparer.Ordinal);
        foreach (var provider in providers)
        {
            Guard.ThrowIf.Argument.IsNull(provider, nameof(providers));
            if (!ids.Add(provider.Id))
            {
                throw new ArgumentException(
                    $"Provider id '{provider.Id}' is used more than once.", nameof(providers));
            }
        }

        // A default array is turned into an empty one so the lookups and SequenceEqual below can
        // always enumerate it.
        fieldValues = fieldValues.IsDefault ? ImmutableArray<FieldValue>.Empty : fieldValues;
        effortChoices = effortChoices.IsDefault ? ImmutableArray<EffortChoice>.Empty : effortChoices;
        // Each pair of provider and field, or of provider and model, may appear once, which lets
        // the lookups take the first match as the only one.
        ThrowIfRepeated(fieldValues);
        ThrowIfRepeated(effortChoices);

        this._selectedModel = selectedModel;
        this._providers = providers;
        this._limits = limits;
        this._compaction = compaction;
        this._attachments = attachments;
        this._memory = memory;
        this._search = search;
        this._texts = texts;
        this._fieldValues = fieldValues;
        this._effortChoices = effortChoices;
        this._developerMode = developerMode;
    }

    /// <summary>
    /// Gets the model selected for the answers.
    /// </summary>
    public ModelId SelectedModel => this._selectedModel;

    /// <summary>
    /// Gets the providers with their models.
    /// </summary>
    public ImmutableArray<ProviderSettings> Providers => this._providers;

    /// <summary>
    /// Gets the answer limits.
    /// </summary>
    public AnswerLimits Limits => this._limits;

    /// <summary>
    /// Gets the summarization of the history when an answer grows.
    /// </summary>
    public CompactionOptions Compaction => this._compaction;

    /// <summary>
    /// Gets the attaching of files to the questions.
    /// </summary>
    public AttachmentOptions Attachments => this._attachments;

    /// <summary>
    /// Gets the memory between the dialogs.
    /// </summary>
    public MemoryOptions Memory => this._memory;

    /// <summary>
    /// Gets the web search available to the models.
    /// </summary>
    public SearchOptions Search => this._search;

    /// <summary>
    /// Gets the texts the settings show to the user.
    /// </summary>
    public ModelTexts Texts => this._texts;

    /// <summary>
    /// Gets the values of the fields of the providers.
    /// </summary>
    public ImmutableArray<FieldValue> FieldValues => this._fieldValues;

    /// <summary>
    /// Gets the effort choices set for the models.
    /// </summary>
    public ImmutableArray<EffortChoice> EffortChoices => this._effortChoices;

    /// <summary>
    /// Gets a value indicating whether the service data is shown.
    /// </summary>
    public bool DeveloperMode => this._developerMode;

    /// <summary>
    /// Gets the provider of <see cref="Providers"/> with the id, or <see langword="null"/> when
    /// there is no such provider.
    /// </summary>
    /// <exception cref="ArgumentNullException"><paramref name="providerId"/> is <see langword="null"/>.</exception>
    public ProviderSettings? FindProvider(string providerId)
    {
        Guard.ThrowIf.Argument.IsNull(providerId);
        return this._providers.FirstOrDefault(
            provider => string.Equals(provider.Id, providerId, StringComparison.Ordinal));
    }

    /// <summary>
    /// Gets the settings of the <paramref name="model"/>, or <see langword="null"/> when the
    /// provider is unknown or it has no such model.
    /// </summary>
    /// <exception cref="ArgumentNullException"><paramref name="model"/> is <see langword="null"/>.</exception>
    public ModelSettings? FindModel(ModelId model)
    {
        Guard.ThrowIf.Argument.IsNull(model);
        return this.FindProvider(model.Provider)?.FindModel(model.Model);
    }

    /// <summary>
    /// Gets the saved value of the <paramref name="fieldId"/> field of the provider with
    /// <paramref name="providerId"/>, or <see langword="null"/> when there is no value.
    /// </summary>
    /// <exception cref="ArgumentNullException">A parameter is <see langword="null"/>.</exception>
    public string? FindFieldValue(string providerId, string fieldId)
    {
        Guard.ThrowIf.Argument.IsNull(providerId);
        Guard.ThrowIf.Argument.IsNull(fieldId);

        var value = this._fieldValues.FirstOrDefault(
            item => IsFieldValueOf(item, providerId, fieldId));

        return value?.Value;
    }

    /// <summary>
    /// Gets the fields of the <paramref name="provider"/> that have no saved value.
    /// </summary>
    /// <exception cref="ArgumentNullException"><paramref name="provider"/> is <see langword="null"/>.</exception>
    public ImmutableArray<ProviderField> FindMissingFields(ProviderSettings provider)
    {
        Guard.ThrowIf.Argument.IsNull(provider);

        return [..provider.Fields.Where(field => this.FindFieldValue(provider.Id, field.Id) is null)];
    }

    /// <summary>
    /// The chosen effort value of the model, or <see langword="null"/> when the model has no control;
    /// one of its chosen values when there is one, otherwise its
    /// <see cref="ModelSettings.Effort"/> default.
    /// </summary>
    /// <exception cref="ArgumentNullException"><paramref name="model"/> is <see langword="null"/>.</exception>
    public string? FindEffort(ModelId model)
    {
        Guard.ThrowIf.Argument.IsNull(model);

        var settings = this.FindModel(model);
        // A model with no effort values has no control, so no choice is looked at; an unknown
        // model also gives null.
        if (settings is null || settings.Efforts.IsEmpty)
        {
            return null;
        }

        var chosen = this._effortChoices.FirstOrDefault(
            effortChoice => IsEffortChoiceOf(effortChoice, model))?.Effort;

        // A saved choice no longer among the model's values falls back to its default, so a stale
        // choice from older settings is never sent.
        if (chosen is not null && settings.Efforts.Contains(chosen, StringComparer.Ordinal))
        {
            return chosen;
        }

        return settings.Effort;
    }

    /// <summary>
    /// The model identifier up to the model name for the requests of the
    /// <paramref name="provider"/>: its <see cref="ProviderSettings.ModelPrefix"/> with the saved
    /// values of its fields substituted, or empty when the provider sets none.
    /// </summary>
    internal string FindModelPrefix(ProviderSettings provider)
    {
        Guard.ThrowIf.Argument.IsNull(provider);

        // A field with no saved value is substituted as empty rather than failing, so the prefix
        // can be built before every field is filled.
        return provider.ExpandModelPrefix(field => this.FindFieldValue(provider.Id, field) ?? "");
    }

    /// <summary>
    /// The value of the <see cref="FindEffort(ModelId)"/> in the provider's own form to put to the request.
    /// </summary>
    /// <exception cref="ArgumentNullException"><paramref name="model"/> is <see langword="null"/>.</exception>
    internal string? FindRequestEffort(ModelId model)
    {
        Guard.ThrowIf.Argument.IsNull(model);

        // Null when the provider is unknown; otherwise the provider turns the effort, which may
        // itself be null, into its request form.
        return this.FindProvider(model.Provider)?.EffortForRequest(this.FindEffort(model));
    }

    /// <summary>
    /// The settings with the <paramref name="model"/> selected.
    /// </summary>
    /// <exception cref="ArgumentNullException"><paramref name="model"/> is <see langword="null"/>.</exception>
    public ChatSettings WithSelectedModel(ModelId model)
    {
        Guard.ThrowIf.Argument.IsNull(model);
        return new ChatSettings(model, this._providers, this._limits, this._compaction, this._attachments, this._memory, this._search, this._texts, this._fieldValues, this._effortChoices, this._developerMode);
    }

    /// <summary>
    /// The settings with <paramref name="provider"/> in place of the provider of the same
    /// <see cref="ProviderSettings.Id"/>.
    /// </summary>
    /// <exception cref="ArgumentNullException"><paramref name="provider"/> is <see langword="null"/>.</exception>
    /// <exception cref="ArgumentException">The settings have no provider with the id.</exception>
    public ChatSettings WithProvider(ProviderSettings provider)
    {
        Guard.ThrowIf.Argument.IsNull(provider);

        // IndexOf finds the provider by reference, so it gets the very instance FindProvider
        // returned and keeps the provider's position in the list.
        var index = this._providers.IndexOf(
            this.FindProvider(provider.Id) ?? throw new ArgumentException(
                $"Provider '{provider.Id}' is not in the settings.", nameof(provider)));

        var providers = this._providers.SetItem(index, provider);

        return new ChatSettings(this._selectedModel, providers, this._limits, this._compaction, this._attachments, this._memory, this._search, this._texts, this._fieldValues, this._effortChoices, this._developerMode);
    }

    /// <summary>
    /// The settings with the <paramref name="value"/> of its field set instead of the saved value
    /// of the field of the provider.
    /// </summary>
    /// <exception cref="ArgumentNullException"><paramref name="value"/> is <see langword="null"/>.</exception>
    public ChatSettings WithFieldValue(FieldValue value)
    {
        Guard.ThrowIf.Argument.IsNull(value);

        var existing = this._fieldValues.FirstOrDefault(
            fieldValue => IsFieldValueOf(fieldValue, value.Provider, value.Field));

        // Replacing keeps the place of the old value in the list, so two settings differing only
        // in this value compare position by position.
        var fieldValues = existing is null ? this._fieldValues.Add(value) : this._fieldValues.Replace(existing, value);

        return new ChatSettings(this._selectedModel, this._providers, this._limits, this._compaction, this._attachments, this._memory, this._search, this._texts, fieldValues, this._effortChoices, this._developerMode);
    }

    /// <summary>
    /// The settings with the <paramref name="choice"/> set instead of the chosen effort of the
    /// model of its own provider.
    /// </summary>
    /// <exception cref="ArgumentNullException"><paramref name="choice"/> is <see langword="null"/>.</exception>
    public ChatSettings WithEffortChoice(EffortChoice choice)
    {
        Guard.ThrowIf.Argument.IsNull(choice);

        var model = new ModelId(choice.Provider, choice.Model);

        var existing = this._effortChoices.FirstOrDefault(
            effortChoice => IsEffortChoiceOf(effortChoice, model));

        // The choice is kept even when the value is not among the model's efforts; FindEffort
        // ignores such a value when reading.
        var effortChoices = existing is null ? this._effortChoices.Add(choice) : this._effortChoices.Replace(existing, choice);

        return new ChatSettings(this._selectedModel, this._providers, this._limits, this._compaction, this._attachments, this._memory, this._search, this._texts, this._fieldValues, effortChoices, this._developerMode);
    }

    /// <inheritdoc/>
    public bool Equals(ChatSettings? other)
        => other is not null
           && this._selectedModel == other._selectedModel
           && this._providers.SequenceEqual(other._providers)
           && this._limits == other._limits
           && this._compaction == other._compaction
           && this._attachments == other._attachments
           && this._memory == other._memory
           && this._search == other._search
           && this._texts == other._texts
           && this._fieldValues.SequenceEqual(other._fieldValues)
           && this._effortChoices.SequenceEqual(other._effortChoices)
           && this._developerMode == other._developerMode;

    /// <inheritdoc/>
    public override int GetHashCode() => HashCode.Combine(
        this._selectedModel,
        this._providers.Length,
        this._limits,
        this._compaction,
        this._attachments,
        this._texts,
        this._fieldValues.Length,
        HashCode.Combine(this._memory, this._search, this._effortChoices.Length, this._developerMode));

    /// <summary>Whether the <paramref name="value"/> is of the field of the provider.</summary>
    private static bool IsFieldValueOf(FieldValue value, string providerId, string fieldId)
        => string.Equals(value.Provider, providerId, StringComparison.Ordinal)
           && string.Equals(value.Field, fieldId, StringComparison.Ordinal);

    /// <summary>Whether the <paramref name="choice"/> is of the <paramref name="model"/>.</summary>
    private static bool IsEffortChoiceOf(EffortChoice choice, ModelId model)
        => string.Equals(choice.Provider, model.Provider, StringComparison.Ordinal)
           && string.Equals(choice.Model, model.Model, StringComparison.Ordinal);

    /// <summary>
    /// Checks that no field of a provider has more than one value.
    /// </summary>
    /// <exception cref="ArgumentException">Two values are of the same field of the same provider.</exception>
    private static void ThrowIfRepeated(ImmutableArray<FieldValue> fieldValues)
    {
        // The tuples use default string equality, which is ordinal, matching IsFieldValueOf.
        var taken = new HashSet<(string Provider, string Field)>();
        foreach (var fieldValue in fieldValues)
        {
            Guard.ThrowIf.Argument.IsNull(fieldValue, nameof(fieldValues));

            if (!taken.Add((fieldValue.Provider, fieldValue.Field)))
            {
                throw new ArgumentException(
                    $"Field '{fieldValue.Field}' of provider '{fieldValue.Provider}' has more than one value.",
                    nameof(fieldValues));
            }
        }
    }

    /// <summary>
    /// Checks that no model of a provider has more than one chosen effort value.
    /// </summary>
    /// <exception cref="ArgumentException">Two values are of the same model of the same provider.</exception>
    private static void ThrowIfRepeated(ImmutableArray<EffortChoice> effortChoices)
    {
        // The tuples use default string equality, which is ordinal, matching IsEffortChoiceOf.
        var taken = new HashSet<(string Provider, string Model)>();
        foreach (var effortChoice in effortChoices)
        {
            Guard.ThrowIf.Argument.IsNull(effortChoice, nameof(effortChoices));

            if (!taken.Add((effortChoice.Provider, effortChoice.Model)))
            {
                throw new ArgumentException(
                    $"Model '{effortChoice.Model}' of provider '{effortChoice.Provider}' has more than one effort choice.",
                    nameof(effortChoices));
            }
        }
    }
}
