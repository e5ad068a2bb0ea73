/*
 * Reads the shipped and user settings files as lenient JSON and turns an edited ChatSettings into
 * the smallest overlay that reproduces it on top of the shipped values. ReadShipped supplies both
 * the raw shipped document and its decoded settings. On save, ReadUserForSave supplies the current
 * overlay object, or a fresh one when the file is missing or corrupt. MergeProviders and
 * MergeRecords then rewrite only the entries whose computed records differ between the original
 * and the edited settings. Both sides are measured against the same shipped values, so an undone
 * edit produces identical records and leaves the overlay untouched. Every serialization goes
 * through the shared _options, which keeps the JSON text comparisons consistent.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.Json;
using System.Text.Json.Nodes;
using Prisarix.AgentChat.Conversations;
using static Prisarix.AgentChat.Settings.SettingsOverlay;

namespace Prisarix.AgentChat.Settings;

/// <summary>
/// Decode, overlay, and merge/write behavior of <see cref="SettingsStore"/>; split into partial
/// sections so each file stays small.
/// </summary>
partial class SettingsStore
{
    /// <summary>
    /// Load and ReadShipped filter their catch clauses on this test, so exceptions other than I/O,
    /// access and IsInvalid failures still propagate to their callers.
    /// </summary>
    private static bool IsUnusableFile(Exception exception) =>
        exception is IOException or UnauthorizedAccessException
            || IsInvalid(exception);

    /// <summary>
    /// Skipping comments and allowing trailing commas lets a hand-edited file with notes or a
    /// trailing comma still parse.
    /// </summary>
    private static JsonNode Parse(string path)
    {
        var options = new JsonDocumentOptions
        {
            CommentHandling = JsonCommentHandling.Skip,
            AllowTrailingCommas = true,
        };

        // A document holding only the JSON literal null parses to a null node; it is turned into a
        // JsonException so callers handle one failure type.
        return JsonNode.Parse(File.ReadAllText(path), new JsonNodeOptions(), options)
            ?? throw new JsonException("The file contains null.");
    }

    private static void ThrowIfShippedProviderRemoved(ChatSettings settings, ChatSettings shipped)
    {
        // Only the first shipped provider that the settings no longer contain is named in the
        // message.
        if (shipped.Providers.FirstOrDefault(provider => settings.FindProvider(provider.Id) is null) is { } removed)
        {
            throw new ArgumentException($"The shipped provider '{removed.Id}' cannot be removed.", nameof(settings));
        }
    }

    /// <summary>
    /// A shipped model that is missing from a still-present provider becomes a provider-and-id
    /// removal record.
    /// </summary>
    private static ImmutableArray<JsonObject> FindRemovedModels(ChatSettings settings, ChatSettings shipped) =>
        PairShippedModels(settings, shipped).Where(pair => pair.Actual is null).Select(pair => ModelRecord(pair.ProviderId, pair.Shipped.Id)).ToImmutableArray();

    /// <summary>
    /// Actual is null when the provider no longer has a model with the shipped id. Providers absent
    /// from the settings contribute no pairs.
    /// </summary>
    private static IEnumerable<(string ProviderId, ModelSettings Shipped, ModelSettings? Actual)> PairShippedModels(ChatSettings settings, ChatSettings shipped) =>
        shipped.Providers.SelectMany(shippedProvider => settings.FindProvider(shippedProvider.Id) is { } provider
            ? shippedProvider.Models.Select(shippedModel => (provider.Id, shippedModel, provider.FindModel(shippedModel.Id)))
            : Enumerable.Empty<(string, ModelSettings, ModelSettings?)>());

    /// <summary>
    /// Serves as a removal record as it stands, and as the identity base that FindChanges adds
    /// changed properties to.
    /// </summary>
    private static JsonObject ModelRecord(string providerId, string modelId) => new()
    {
        ["provider"] = providerId,
        ["id"] = modelId,
    };

    /// <summary>
    /// Changes exactly the keyed records that differ between the original and the edited values:
    /// overlay records not touched by the edit stay as they are.
    /// </summary>
    private static void MergeRecords(JsonObject user, string property, string keyProperty, ImmutableArray<JsonObject> original, ImmutableArray<JsonObject> settings)
    {
        (string Provider, string Key) KeyOf(JsonNode record) => (GetString(record, "provider"), GetString(record, keyProperty));
        // Looks up the first record in a computed list whose provider and key both match.
        JsonObject? Record(ImmutableArray<JsonObject> records, (string Provider, string Key) key) =>
            records.FirstOrDefault(record =>
            {
                var recordKey = KeyOf(record);
                return recordKey.Provider == key.Provider && recordKey.Key == key.Key;
            });
        // Searches the overlay array already in the user document, so an entry written by an
        // earlier save is replaced at its own position.
        int IndexOf(JsonArray records, (string Provider, string Key) key)
        {
            for (var index = 0; index < records.Count; index++)
            {
                var recordKey = KeyOf(records[index]!);
                if (recordKey.Provider == key.Provider && recordKey.Key == key.Key)
                {
                    return index;
                }
            }
            return -1;
        }

        // Processes each distinct key only when its records differ by ordinal JSON text. Example:
        // original has {provider a, id m, temperature 0.5} and the edit has 0.7, so the key is
        // rewritten; when the edit is undone, the texts match and nothing changes.
        foreach (var key in settings.Concat(original).Select(KeyOf).Distinct().Where(key => !string.Equals(Record(original, key)?.ToJsonString(), Record(settings, key)?.ToJsonString(), StringComparison.Ordinal)))
        {
            // The array is created only once a changed key exists.
            if (user[property] is not JsonArray records)
            {
                records = new JsonArray();
                user[property] = records;
            }

            // Removes the stale overlay entry before the new one is inserted.
            var existing = IndexOf(records, key);
            if (existing >= 0)
            {
                records.RemoveAt(existing);
            }
            if (Record(settings, key) is { } record)
            {
                /// <summary>
                /// Reuses the removed entry's position so the file order stays stable, otherwise
                /// appends. A key that has no edited record, such as a change reverted to the
                /// shipped value, is only removed.
                /// </summary>
                records.Insert(existing >= 0 ? existing : records.Count, record);
            }
        }

        // Also drops an empty array that was already present, so the overlay never keeps empty
        // sections.
        if (user[property] is JsonArray { Count: 0 })
        {
            user.Remove(property);
        }
    }

    /// <summary>
    /// The index of the provider entry with the identifier, or <c>-1</c> when there is none.
    /// </summary>
    private static int IndexOf(JsonArray providers, string id)
    {
        for (var index = 0; index < providers.Count; index++)
        {
            if (string.Equals(GetString(providers[index], "id"), id, StringComparison.Ordinal))
            {
                return index;
            }
        }
        return -1;
    }

    private (JsonObject Document, ChatSettings Settings) ReadShipped()
    {
        try
        {
            // A root that is not an object is raised inside the try, so it is wrapped with the
            // file name like a parse failure.
            if (Parse(_shippedFile) as JsonObject is not { } document)
            {
                throw new JsonException("The file does not contain an object.");
            }

            return (document, Deserialize(document));
        }
        catch (Exception exception) when (IsUnusableFile(exception))
        {
            // Wrapping every unusable-file failure in InvalidDataException gives the public
            // methods one documented exception for a bad shipped file.
            throw new InvalidDataException($"The chat settings file '{_shippedFile}' cannot be used: {exception.Message}", exception);
        }
    }

    private JsonObject ReadUserForSave()
    {
        // With no user file, saving starts from an empty overlay.
        if (!File.Exists(_userFile))
        {
            return new JsonObject();
        }

        // Only JSON failures are caught; I/O errors on the user file reach the caller of Save.
        try
        {
            return Parse(_userFile) as JsonObject
                ?? throw new JsonException("The file does not contain an object.");
        }
        catch (JsonException exception)
        {
            // The invariant culture keeps the timestamp digits independent of the user's locale.
            var stamp = _clock.Now.ToString("yyyyMMdd'T'HHmmss", CultureInfo.InvariantCulture);
            var corrupt = Path.Combine(_userFolder, $"settings.{stamp}.corrupt.json");
            // Moving the file keeps its unreadable content in the per-user folder instead of
            // losing it when the new overlay is written.
            File.Move(_userFile, corrupt);
            _log.Write($"Settings file '{_userFile}' is not valid and was moved to '{corrupt}': {exception.Message}");
            return new JsonObject();
        }
    }

    /// <summary>
    /// The providers edit: every provider added by the user that the edit changes becomes a
    /// complete replacement entry of the <c>providers</c> collection, in place of its old entry or
    /// appended; a removed added provider loses its entry.
    /// </summary>
    private void MergeProviders(JsonObject user, ChatSettings original, ChatSettings settings, ChatSettings shipped)
    {
        if (user["providers"] is not JsonArray providers)
        {
            providers = new JsonArray();
            user["providers"] = providers;
        }

        // Only providers without a shipped counterpart are handled here. They are compared with
        // object.Equals, so a provider that exists on only one side always counts as changed.
        foreach (var id in settings.Providers.Concat(original.Providers).Select(provider => provider.Id).Distinct(StringComparer.Ordinal)
                .Where(id => shipped.FindProvider(id) is null && !object.Equals(original.FindProvider(id), settings.FindProvider(id))))
        {
            var existing = IndexOf(providers, id);
            if (existing >= 0)
            {
                providers.RemoveAt(existing);
            }

            if (settings.FindProvider(id) is { } provider)
            {
                // The whole provider, models included, is serialized as one replacement entry. Its
                // models therefore never appear in the model records, which cover shipped
                // providers only.
                providers.Insert(existing >= 0 ? existing : providers.Count, JsonSerializer.SerializeToNode(provider, _options));
            }
        }

        // Mirrors MergeRecords so that no empty providers array is left behind.
        if (providers.Count is 0)
        {
            user.Remove("providers");
        }
    }

    /// <summary>
    /// The shipped providers whose properties the settings change, each as a record of the changed
    /// properties.
    /// </summary>
    private ImmutableArray<JsonObject> FindChangedProviders(ChatSettings settings, ChatSettings shipped) =>
        shipped.Providers.Select(shippedProvider => settings.FindProvider(shippedProvider.Id) is { } provider
            ? FindChanges(new JsonObject { ["provider"] = provider.Id }, provider, shippedProvider) : null).OfType<JsonObject>().ToImmutableArray();

    /// <summary>
    /// The shipped models whose properties the settings change; the provider and id remain
    /// identity fields.
    /// </summary>
    private ImmutableArray<JsonObject> FindChangedModels(ChatSettings settings, ChatSettings shipped) =>
        PairShippedModels(settings, shipped).Select(pair => pair.Actual is { } model ? FindChanges(ModelRecord(pair.ProviderId, model.Id), model, pair.Shipped) : null).OfType<JsonObject>().ToImmutableArray();

    private JsonObject? FindChanges<T>(JsonObject record, T value, T shipped)
    {
        var values = ToObject(value);
        var shippedValues = ToObject(shipped);
        // Names come from both sides, and "models" is excluded because models have their own
        // records. Example: shipped {name A, url x} against edited {name A, url y} yields only
        // url.
        var names = values.Concat(shippedValues).Select(property => property.Key).Distinct(StringComparer.Ordinal).Where(name => !string.Equals(name, "models", StringComparison.Ordinal) && !string.Equals(values[name]?.ToJsonString(), shippedValues[name]?.ToJsonString(), StringComparison.Ordinal)).ToList();
        if (names.Count is 0)
        {
            return null;
        }

        foreach (var name in names)
        {
            // A JsonNode can belong to only one parent, so each value is copied out of the
            // serialized object before it is attached to the record.
            record[name] = Copy(values[name]);
        }
        return record;
    }
    /// <summary>
    /// Throws when the serializer writes the value as anything other than an object.
    /// </summary>
    private JsonObject ToObject<T>(T value) =>
        JsonSerializer.SerializeToNode(value, _options) as JsonObject
            ?? throw new JsonException("The settings value is not written as an object.");

    /// <summary>
    /// The edited models of shipped providers that are absent from the shipped values.
    /// </summary>
    private ImmutableArray<JsonObject> FindAddedModels(ChatSettings settings, ChatSettings shipped) =>
        shipped.Providers.SelectMany(shippedProvider => settings.FindProvider(shippedProvider.Id) is { } provider
            ? provider.Models.Where(model => shippedProvider.FindModel(model.Id) is null).Select(model => ToAddedModel(provider.Id, model))
            : Enumerable.Empty<JsonObject>()).ToImmutableArray();

    private JsonObject ToAddedModel(string providerId, ModelSettings model)
    {
        var record = new JsonObject { ["provider"] = providerId };
        // The provider key is set before the model's own properties are copied into the record.
        if (JsonSerializer.SerializeToNode(model, _options) is JsonObject modelObject)
        {
            foreach (var (name, value) in modelObject)
            {
                record[name] = Copy(value);
            }
        }

        return record;
    }

    /// <summary>
    /// Serialized results that are not objects are dropped.
    /// </summary>
    private ImmutableArray<JsonObject> Serialize<T>(ImmutableArray<T> records) =>
        records.Select(record => JsonSerializer.SerializeToNode(record, _options)).OfType<JsonObject>().ToImmutableArray();

    private void SetOrRemove(JsonObject user, string property, ModelId model, ModelId shipped)
    {
        // Matching the shipped selection removes the property, so the shipped value applies again.
        if (model == shipped)
        {
            user.Remove(property);
            return;
        }

        user[property] = JsonSerializer.SerializeToNode(model, _options);
    }

    /// <summary>
    /// Falls back to a model that exists when <paramref name="settings"/> selects a model that is
    /// not in the settings, preferring the shipped selection; logged. Settings with no models
    /// remain unchanged.
    /// </summary>
    private ChatSettings WithAvailableModel(ChatSettings settings, ChatSettings shipped)
    {
        var selected = settings.SelectedModel;
        // A selection that resolves in the settings is returned unchanged without logging.
        if (settings.FindModel(selected) is not null)
        {
            return settings;
        }

        // The shipped selection is preferred when it still resolves; otherwise the first model of
        // the first provider that has any models is used. Example: if the selected model is gone
        // and the shipped one is gone too, a provider with models [m2] gives its id with m2.
        var fallback = settings.FindModel(shipped.SelectedModel) is not null
            ? shipped.SelectedModel
            : settings.Providers.Where(provider => provider.Models.Length > 0)
                .Select(provider => new ModelId(provider.Id, provider.Models[0].Id)).FirstOrDefault();
        // A null fallback means no provider has a model, so the selection stays unresolved and is
        // only logged.
        if (fallback is null)
        {
            _log.Write($"The selected model '{selected.Model}' of provider '{selected.Provider}' is not in the settings, and the settings have no models.");
            return settings;
        }

        _log.Write($"The selected model '{selected.Model}' of provider '{selected.Provider}' is not in the settings; the model '{fallback.Model}' of provider '{fallback.Provider}' is used.");
        return settings.WithSelectedModel(fallback);
    }

    /// <summary>
    /// A JSON null decodes to a null result, which becomes a JsonException instead of being
    /// returned as null settings.
    /// </summary>
    private ChatSettings Deserialize(JsonNode? node) =>
        JsonSerializer.Deserialize<ChatSettings>(node, _options)
            ?? throw new JsonException("The settings are null.");
}
