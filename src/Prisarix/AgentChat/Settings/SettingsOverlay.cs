using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using System.Text.Json;
using System.Text.Json.Nodes;
using Prisarix.Common.Guard;

namespace Prisarix.AgentChat.Settings;

/// <summary>
/// Overlays the user's settings file edit by edit and keeps every edit that leaves the merged settings valid.
/// </summary>
/// <remarks>
/// An edit that cannot be made or that leaves the merged settings invalid is discarded and reported. The
/// providers and their models are never replaced by name: a shipped provider is edited value by value, so the
/// keys it carries that the user did not write keep pace with the application. Its models are added, changed
/// and removed by model records, and the provider itself is changed by a record of its values.
/// </remarks>
internal static class SettingsOverlay
{
    internal const string ProvidersProperty = "providers";
    internal const string AddedModelsProperty = "addedModels";
    internal const string ChangedProvidersProperty = "changedProviders";
    internal const string ChangedModelsProperty = "changedModels";
    internal const string RemovedModelsProperty = "removedModels";
    internal const string ProviderProperty = "provider";
    internal const string IdProperty = "id";
    internal const string ModelsProperty = "models";

    /// <summary>
    /// Overlays one settings file onto another, edit by edit, and keeps every edit that leaves the merged
    /// settings valid.
    /// </summary>
    /// <param name="shipped">The settings the application ships.</param>
    /// <param name="user">The settings the user wrote.</param>
    /// <param name="validate">Checks the merged settings and throws when they are invalid.</param>
    /// <returns>The merged settings, and a description of every entry whose edit could not be made or left the settings invalid.</returns>
    public static (JsonObject Settings, ImmutableArray<string> Invalid) Apply(
        JsonObject shipped, JsonObject user, Action<JsonObject> validate)
    {
        Guard.ThrowIf.Argument.IsNull(shipped);
        Guard.ThrowIf.Argument.IsNull(user);
        Guard.ThrowIf.Argument.IsNull(validate);

        // The shipped settings are copied so that the caller's object is never changed.
        var settings = Copy(shipped);
        var invalid = ImmutableArray.CreateBuilder<string>();

        // Entries are chosen against the shipped settings, not against the merged ones. An entry
        // that names something shipped is therefore kept in the list even when an earlier edit has
        // since changed it, and its edit reports the mismatch.
        foreach (var (entry, apply) in FindEntries(shipped, user))
        {
            // Each edit runs on a fresh copy of the merged settings, so an edit that throws
            // partway, or that fails validation, leaves nothing behind. Edits are applied in the
            // user's file order, and each one sees every edit kept before it.
            var candidate = Copy(settings);

            try
            {
                apply(candidate);
                // Validation runs on the whole candidate after the edit. An edit that is valid on
                // its own can still be rejected by how it combines with the edits kept before it.
                validate(candidate);

                // The candidate is adopted only after both the edit and the validation have
                // succeeded.
                settings = candidate;
            }
            catch (Exception exception) when (IsInvalid(exception))
            {
                // Each report leads with its entry, for example "addedModels[2]: " followed by the
                // exception message.
                invalid.Add(entry + ": " + exception.Message);
            }
        }

        return (settings, invalid.ToImmutable());
    }

    /// <summary>
    /// Tests whether an exception describes an edit that cannot be made or that leaves the settings invalid.
    /// </summary>
    /// <param name="exception">The exception.</param>
    /// <returns>True when the exception describes such an edit; otherwise false.</returns>
    internal static bool IsInvalid(Exception exception)
    {
        Guard.ThrowIf.Argument.IsNull(exception);

        // These are the exception types that the edits here, the guards and the JSON parser raise
        // for bad input. Widening the list would also swallow faults in the validator itself.
        return exception is JsonException or ArgumentException or Guard.StructIsNotInitializedException;
    }

    internal static string? GetString(JsonNode? node, string property)
    {
        Guard.ThrowIf.Argument.IsNull(property);

        // Null is returned when the node is not an object, when the property is missing, or when
        // its value is not a string.
        return node is JsonObject theObject
            && theObject.TryGetPropertyValue(property, out var value)
            && value is JsonValue jsonValue
            && jsonValue.TryGetValue(out string? text)
            ? text
            : null;
    }
    
    /// <summary>
    /// Copies a JSON node and every node underneath it; the copy is independent of the node.
    /// </summary>
    /// <param name="node">The node to copy.</param>
    /// <returns>The copy.</returns>
    internal static JsonNode? Copy(JsonNode? node) =>
        node is null ? null : JsonNode.Parse(node.ToJsonString());

    /// <summary>
    /// The copy is rebuilt property by property, which keeps the static type JsonObject for the
    /// callers here.
    /// </summary>
    private static JsonObject Copy(JsonObject node) =>
        new(node.Select(property => KeyValuePair.Create(property.Key, Copy(property.Value))));

    /// <summary>
    /// Finds every entry of the user's settings file.
    /// </summary>
    /// <param name="shipped">The settings the application ships.</param>
    /// <param name="user">The settings the user wrote.</param>
    /// <returns>The entries, each with the edit it makes.</returns>
    private static IEnumerable<(string Entry, Action<JsonObject> Apply)> FindEntries(JsonObject shipped, JsonObject user)
    {
        foreach (var (name, value) in user)
        {
            switch (name, value)
            {
                case (ProvidersProperty, JsonArray providers):
                    foreach (var entry in FindProviderEntries(shipped, providers))
                    {
                        yield return entry;
                    }

                    break;

                case (AddedModelsProperty, JsonArray models):
                    foreach (var entry in FindAddedModelEntries(shipped, models))
                    {
                        yield return entry;
                    }

                    break;

                case (ChangedProvidersProperty, JsonArray providers):
                    foreach (var entry in FindChangedProviderEntries(shipped, providers))
                    {
                        yield return entry;
                    }

                    break;

                case (ChangedModelsProperty, JsonArray models):
                    // The provider and identifier in a change record only locate the model. They
                    // are never copied onto it.
                    foreach (var entry in FindModelRecordEntries(shipped, name, models, (_, model, change) =>
                        Change(model, change, ProviderProperty, IdProperty)))
                    {
                        yield return entry;
                    }

                    break;

                case (RemovedModelsProperty, JsonArray models):
                    foreach (var entry in FindModelRecordEntries(shipped, name, models, (all, model, _) => all.Remove(model)))
                    {
                        yield return entry;
                    }

                    break;

                // Any other list in the user's file adds its records to the shipped list, one
                // entry per record. It never replaces the shipped list.
                case (_, JsonArray records):
                    foreach (var entry in FindRecordEntries(name, records))
                    {
                        yield return entry;
                    }

                    break;

                default:
                    // A property that is not a list is merged key by key, starting with a path of
                    // just its own name.
                    foreach (var entry in FindValueEntries(shipped[name], name, ImmutableArray.Create(name), value))
                    {
                        yield return entry;
                    }

                    break;
            }
        }
    }

    /// <summary>
    /// Finds the entries in which the user added a provider the application does not ship.
    /// </summary>
    /// <param name="shipped">The settings the application ships.</param>
    /// <param name="providers">The providers in the user's settings file.</param>
    /// <returns>The entries, each with the edit that makes it.</returns>
    private static IEnumerable<(string Entry, Action<JsonObject> Apply)> FindProviderEntries(JsonObject shipped, JsonArray providers)
    {
        for (var index = 0; index < providers.Count; index++)
        {
            var provider = providers[index];

            // Providers the application ships are skipped here without a report. They can only be
            // edited through changedProviders and the model records. A provider without an
            // identifier matches no shipped provider, so it is added.
            if (FindProvider(shipped, GetString(provider, IdProperty)) is null)
            {
                yield return ($"{ProvidersProperty}[{index}]", settings => GetArray(settings, ProvidersProperty).Add(Copy(provider)));
            }
        }
    }

    /// <summary>
    /// Finds the entries in which the user added a model to a provider the application ships.
    /// </summary>
    /// <param name="shipped">The settings the application ships.</param>
    /// <param name="models">The models the user added.</param>
    /// <returns>The entries, each with the edit that makes it.</returns>
    /// <remarks>
    /// A model is skipped when its provider is not shipped or already ships a model by its identifier.
    /// </remarks>
    private static IEnumerable<(string Entry, Action<JsonObject> Apply)> FindAddedModelEntries(JsonObject shipped, JsonArray models)
    {
        for (var index = 0; index < models.Count; index++)
        {
            var model = models[index];
            var providerId = GetString(model, ProviderProperty);

            // The && binds tighter than the ||. A model without a provider still becomes an entry,
            // so that its edit throws and it is reported. A model whose provider is not shipped,
            // or whose identifier that provider already ships, is skipped without a report.
            if (providerId is null || FindProvider(shipped, providerId) is { } provider && !HasModel(provider, GetString(model, IdProperty)))
            {
                yield return ($"{AddedModelsProperty}[{index}]", settings => AddModel(settings, providerId, model));
            }
        }
    }

    /// <summary>
    /// Finds the entries in which the user changed a provider the application ships.
    /// </summary>
    /// <param name="shipped">The settings the application ships.</param>
    /// <param name="records">The providers in the user's settings file.</param>
    /// <returns>The entries, each with the edit that makes it.</returns>
    /// <remarks>
    /// A provider is changed by the values in its record, not by replacing it: the keys a provider ships
    /// that the user did not write must keep pace with the application.
    /// </remarks>
    private static IEnumerable<(string Entry, Action<JsonObject> Apply)> FindChangedProviderEntries(JsonObject shipped, JsonArray records)
    {
        for (var index = 0; index < records.Count; index++)
        {
            var record = records[index];
            var providerId = GetString(record, ProviderProperty);

            // A record without a provider becomes an entry so that its edit reports it. A record
            // for a provider that is not shipped is skipped without a report.
            if (providerId is null || FindProvider(shipped, providerId) is not null)
            {
                yield return ($"{ChangedProvidersProperty}[{index}]", settings => ChangeProvider(settings, providerId, record));
            }
        }
    }

    /// <summary>
    /// Finds the entries among the records a model is changed or removed by.
    /// </summary>
    /// <param name="shipped">The settings the application ships.</param>
    /// <param name="name">The name of the settings property that holds the records.</param>
    /// <param name="records">The records in the user's settings file.</param>
    /// <param name="apply">The edit the records make.</param>
    /// <returns>The entries, each with the edit that makes it.</returns>
    private static IEnumerable<(string Entry, Action<JsonObject> Apply)> FindModelRecordEntries(
        JsonObject shipped, string name, JsonArray records, Action<JsonArray, JsonObject, JsonObject> apply)
    {
        for (var index = 0; index < records.Count; index++)
        {
            var record = records[index];
            var providerId = GetString(record, ProviderProperty);
            var modelId = GetString(record, IdProperty);

            // Missing identifiers still become entries, so their edits throw and are reported.
            // Records for models that are not shipped are skipped without a report.
            if (providerId is null || modelId is null || FindProvider(shipped, providerId) is { } provider && HasModel(provider, modelId))
            {
                yield return ($"{name}[{index}]", settings => ApplyToModel(settings, providerId, modelId, record, apply));
            }
        }
    }

    /// <summary>
    /// Finds the entries among a list of other settings the user added to.
    /// </summary>
    /// <param name="name">The name of the settings property the list is in.</param>
    /// <param name="records">The records in the list.</param>
    /// <returns>The entries, each with the edit that makes it.</returns>
    private static IEnumerable<(string Entry, Action<JsonObject> Apply)> FindRecordEntries(string name, JsonArray records)
    {
        for (var index = 0; index < records.Count; index++)
        {
            var record = records[index];

            yield return ($"{name}[{index}]", settings => GetArray(settings, name).Add(Copy(record)));
        }
    }

    /// <summary>
    /// Finds the entries among the members of a section of settings the user wrote.
    /// </summary>
    /// <param name="shipped">The settings the application ships in the section.</param>
    /// <param name="entry">The entry the section is in.</param>
    /// <param name="path">The path of the settings under the section.</param>
    /// <param name="value">The value the user wrote for the settings.</param>
    /// <returns>The entries, each with the edit that makes it.</returns>
    private static IEnumerable<(string Entry, Action<JsonObject> Apply)> FindValueEntries(
        JsonNode? shipped, string entry, ImmutableArray<string> path, JsonNode? value)
    {
        // The walk descends only while both sides are objects. Anywhere else the user's value
        // replaces the shipped one whole. That includes a JSON null, which is set as a value, not
        // removed.
        if (shipped is JsonObject shippedObject && value is JsonObject theObject)
        {
            return
                from property in theObject
                from found in FindValueEntries(shippedObject[property.Key], $"{entry}.{property.Key}", path.Add(property.Key), property.Value)
                select found;
        }

        // Each leaf is one entry, named by its dotted path. For example, a user value of
        // {"ui":{"theme":"dark"}} yields the entry "ui.theme" with the path ["ui","theme"].
        return new (string Entry, Action<JsonObject> Apply)[] { (entry, settings => SetValue(settings, path, value)) };
    }

    /// <summary>
    /// Adds one model to one of the providers in the settings.
    /// </summary>
    /// <param name="settings">The settings.</param>
    /// <param name="providerId">The identifier of the provider.</param>
    /// <param name="model">The model to add.</param>
    private static void AddModel(JsonObject settings, string? providerId, JsonNode? model)
    {
        if (providerId is null)
        {
            throw new JsonException("The added model does not name its provider.");
        }
        if (FindProvider(settings, providerId) is not { } provider)
        {
            throw new JsonException($"Provider '{providerId}' is not shipped.");
        }

        // A model without an identifier never counts as repeated.
        var modelId = GetString(model, IdProperty);
        if (HasModel(provider, modelId))
        {
            throw new JsonException($"Model '{modelId}' of provider '{providerId}' is repeated.");
        }

        var copy = Copy(model);
        (copy as JsonObject)?.Remove(ProviderProperty);

        GetArray(provider, ModelsProperty).Add(copy);
    }

    /// <summary>
    /// Changes one of the providers in the settings by the values in its record.
    /// </summary>
    /// <param name="settings">The settings.</param>
    /// <param name="providerId">The identifier of the provider.</param>
    /// <param name="record">The record of its changes.</param>
    /// <remarks>
    /// The identifier names the provider and is repeated only to identify the record; it cannot be changed.
    /// The models are changed by model records, so they are not among the changes either: replacing them
    /// would take a model's other keys with them.
    /// </remarks>
    private static void ChangeProvider(JsonObject settings, string? providerId, JsonNode? record)
    {
        if (providerId is null || record is not JsonObject theRecord)
        {
            throw new JsonException("The changed provider is not named.");
        }
        // A record that tries to set the id or models is rejected whole rather than partly
        // applied.
        if (theRecord.ContainsKey(IdProperty) || theRecord.ContainsKey(ModelsProperty))
        {
            throw new JsonException($"The change of provider '{providerId}' cannot replace its id or models.");
        }

        Change(FindProvider(settings, providerId) ?? throw new JsonException($"Provider '{providerId}' is not in the settings."),
            theRecord, ProviderProperty);
    }

    /// <summary>
    /// Applies an edit to one of the models in the settings.
    /// </summary>
    /// <param name="settings">The settings.</param>
    /// <param name="providerId">The identifier of the provider.</param>
    /// <param name="modelId">The identifier of the model.</param>
    /// <param name="record">The record of the model.</param>
    /// <param name="apply">The edit to apply: the models, the model and the record.</param>
    private static void ApplyToModel(JsonObject settings, string? providerId, string? modelId, JsonNode? record,
        Action<JsonArray, JsonObject, JsonObject> apply)
    {
        if (providerId is null || modelId is null || record is not JsonObject theRecord)
        {
            throw new JsonException("The model record does not name its provider and model.");
        }

        // This also fails when the provider is missing or has no models list. In both cases the
        // entry is reported as the model not being in the settings.
        if (FindProvider(settings, providerId)?[ModelsProperty] is not JsonArray models)
        {
            throw new JsonException($"Model '{modelId}' of provider '{providerId}' is not in the settings.");
        }

        var model =
            models
            .OfType<JsonObject>()
            .FirstOrDefault(candidate => string.Equals(GetString(candidate, IdProperty), modelId, StringComparison.Ordinal))
            ?? throw new JsonException($"Model '{modelId}' of provider '{providerId}' is not in the settings.");

        apply(models, model, theRecord);
    }

    /// <summary>
    /// Changes the values of a node from a record of changes, and removes the ones the record sets null.
    /// </summary>
    /// <param name="target">The node to change.</param>
    /// <param name="change">The record of changes.</param>
    /// <param name="keys">The keys the record does not change.</param>
    private static void Change(JsonObject target, JsonObject change, params string[] keys)
    {
        // The listed keys are skipped. For any other key, a JSON null removes that key from the
        // target, and any other value replaces the target's value with a copy.
        foreach (var (name, value) in change.Where(property => !keys.Contains(property.Key)))
        {
            if (value is null)
            {
                target.Remove(name);
            }
            else
            {
                // The value is copied because a JSON node can belong to only one parent, and the
                // record must stay unchanged for later use.
                target[name] = Copy(value);
            }
        }
    }

    /// <summary>
    /// Sets one value in the settings.
    /// </summary>
    /// <param name="settings">The settings.</param>
    /// <param name="path">The path of the value under the root of the settings.</param>
    /// <param name="value">The value to set.</param>
    private static void SetValue(JsonObject settings, ImmutableArray<string> path, JsonNode? value)
    {
        var parent = settings;
        // Every name but the last has to resolve to an existing object. A path of length 1 sets
        // the value directly on the root. With the path ["a","b"], the walk enters "a" and then
        // sets "b". A missing or non-object step throws and is reported.
        foreach (var name in path.RemoveAt(path.Length - 1))
        {
            parent = parent[name] as JsonObject ?? throw new JsonException($"Settings property '{name}' is not an object.");
        }

        // The value is copied so that the user's node stays unattached and can be applied again to
        // a later candidate.
        parent[path[^1]] = Copy(value);
    }

    /// <summary>
    /// Gets a list of settings in a settings object, creating an empty list when there is none.
    /// </summary>
    /// <param name="parent">The settings object.</param>
    /// <param name="name">The name of the list.</param>
    /// <returns>The list.</returns>
    private static JsonArray GetArray(JsonObject parent, string name) =>
        parent[name] is JsonArray theArray
            ? theArray
            : (JsonArray)(parent[name] = new JsonArray())!;

    /// <summary>
    /// Finds a provider in the settings by its identifier.
    /// </summary>
    /// <param name="settings">The settings.</param>
    /// <param name="providerId">The identifier of the provider.</param>
    /// <returns>The provider; otherwise null.</returns>
    private static JsonObject? FindProvider(JsonObject settings, string? providerId) =>
        providerId is null
            ? null
            : (settings[ProvidersProperty] as JsonArray)?
                .OfType<JsonObject>()
                .FirstOrDefault(provider => string.Equals(GetString(provider, IdProperty), providerId, StringComparison.Ordinal));

    /// <summary>
    /// Tests whether a provider contains a model by its identifier.
    /// </summary>
    /// <param name="provider">The provider.</param>
    /// <param name="modelId">The identifier of the model.</param>
    /// <returns>True when the provider contains the model; otherwise false.</returns>
    private static bool HasModel(JsonObject provider, string? modelId) =>
        modelId is not null
        && provider[ModelsProperty] is JsonArray models
        && models.Any(model => string.Equals(GetString(model, IdProperty), modelId, StringComparison.Ordinal));
}
