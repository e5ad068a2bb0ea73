using System;
using System.Collections.Immutable;
using System.IO;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Text.Json.Serialization;
using Prisarix.AgentChat.Conversations;
using Prisarix.AgentChat.Hosting;
using Prisarix.Common.Guard;
using static Prisarix.AgentChat.Settings.SettingsOverlay;

namespace Prisarix.AgentChat.Settings;

/// <summary>
/// Off-disk store of the chat settings: the option values dialog edits, kept for the next chat
/// run (F05-10). The shipped file next to the application — read-only, its values apply until the
/// user edits them — is never written; the editable values live in <see cref="UserFileName"/> in the per-user
/// folder, which <see cref="Load"/> applies over the shipped values.
/// </summary>
/// <remarks>
/// <para>
/// The stored values are the shipped values plus a partial <i>overlay</i> in the same document
/// grammar. Saving writes only the differences of the edited settings from the values the session
/// started with. Providers added by the user are written as complete replacement entries, changes
/// of shipped providers as <c>changedProviders</c> records, model-field values and effort choices
/// are keyed records, and model additions, changes, and removals are <c>addedModels</c>,
/// <c>changedModels</c>, and <c>removedModels</c> records. An edit undone before saving writes
/// nothing. A file that does not describe a valid chat settings document is not applied: the
/// shipped values are used and the problem text is reported in <see cref="UserFileProblem"/>; a
/// file that is not a JSON object is moved to a time-stamped corrupt copy in the per-user folder
/// when saving, and a fresh file is started; an unknown overlay record is ignored and listed in
/// <see cref="SkippedUserEntries"/>; a missing file leaves no problem text.
/// </para>
/// </remarks>
internal sealed partial class SettingsStore
{
    /// <summary>The name of the settings file delivered next to the application, read-only at run time.</summary>
    public const string ShippedFileName = "Prisarix.AgentChat.json";

    /// <summary>The name of the writable settings file in the per-user folder, an overlay over the shipped values.</summary>
    public const string UserFileName = "settings.json";

    /// <summary>
    /// These names appear in the overlay JSON; renaming them stops earlier saved overlays from
    /// matching on load.
    /// </summary>
    private const string SelectedModelProperty = "selectedModel";
    private const string FieldValuesProperty = "fieldValues";
    private const string FieldProperty = "field";
    private const string EffortChoicesProperty = "effortChoices";
    private const string ModelProperty = "model";

    private readonly string _shippedFile;
    private readonly string _userFolder;
    private readonly string _userFile;
    private readonly IClock _clock;
    private readonly IChatLog _log;

    /// <summary>
    /// These options are shared by reading and writing, so the overlay written by Save goes back
    /// through the same naming and enum rules on Load. Enums become strings, names become camel
    /// case, and non-ASCII text is written unescaped.
    /// </summary>
    private readonly JsonSerializerOptions _options = new()
    {
        PropertyNamingPolicy = JsonNamingPolicy.CamelCase,
        Converters = { new JsonStringEnumConverter() },
        Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping,
        WriteIndented = true,
    };

    /// <param name="shippedFile">The shipped settings file, normally <c>Prisarix.AgentChat.json</c> next to the application.</param>
    /// <param name="userFolder">The per-user folder of the writable settings overlay.</param>
    /// <param name="clock">The clock that names a corrupt settings copy.</param>
    /// <param name="log">The run log receiving problems with the settings file.</param>
    public SettingsStore(string shippedFile, string userFolder, IClock clock, IChatLog log)
    {
        ThrowIf.Argument.IsNull(shippedFile);
        ThrowIf.Argument.IsNull(userFolder);
        ThrowIf.Argument.IsNull(clock);
        ThrowIf.Argument.IsNull(log);

        _shippedFile = shippedFile;
        _userFolder = userFolder;
        // The user file path is fixed here; Save and Load both use it, along with its ".tmp"
        // sibling and its corrupt copies in the same folder.
        _userFile = Path.Combine(userFolder, UserFileName);
        _clock = clock;
        _log = log;
    }

    /// <summary>The problem text of the user settings file of the last <see cref="Load"/>, or <c>null</c>.</summary>
    /// <remarks>
    /// Set when the file exists but is not applied — unreadable, not a valid chat settings document, or
    /// not exactly decodable; the caller shows this text instead of presenting the shipped values as
    /// saved settings.
    /// </remarks>
    public string? UserFileProblem { get; private set; }

    /// <summary>
    /// The overlay-record problem texts of the last <see cref="Load"/>: records that match no
    /// option are skipped and reported here.
    /// </summary>
    public ImmutableArray<string> SkippedUserEntries { get; private set; } = ImmutableArray<string>.Empty;

    /// <summary>The chat settings of the shipped file alone.</summary>
    /// <exception cref="InvalidDataException">The shipped file is missing, unreadable, or not a valid chat settings document.</exception>
    public ChatSettings LoadShipped()
    {
        var (_, settings) = ReadShipped();
        return settings;
    }

    /// <summary>
    /// The chat settings: the shipped values, with the valid overlay records of the user settings
    /// file applied. Overlay records that do not match any option are ignored
    /// (<see cref="SkippedUserEntries"/>); a user document that does not describe a valid chat
    /// settings overlay is not applied (<see cref="UserFileProblem"/>); a missing user file yields
    /// the shipped values alone. A selected model that is not in the settings falls back to one
    /// that is.
    /// </summary>
    /// <returns>The session chat settings.</returns>
    /// <exception cref="InvalidDataException">The shipped file is missing, unreadable, or not a valid chat settings document.</exception>
    public ChatSettings Load()
    {
        // The shipped file is read first, so a broken shipped file throws before any user state is
        // reset. The earlier problem texts survive in that case.
        var (document, settings) = ReadShipped();
        // Both reports are cleared on every load, so they describe only this call and never one
        // before it.
        UserFileProblem = null;
        SkippedUserEntries = ImmutableArray<string>.Empty;

        if (!File.Exists(_userFile))
        {
            return settings;
        }

        try
        {
            // A file holding a JSON array, number or string counts as unusable here, the same as a
            // parse failure. It is reported as a problem, not thrown.
            if (Parse(_userFile) as JsonObject is not { } overlay)
            {
                throw new JsonException("The file does not contain an object.");
            }

            // Each candidate document is checked by deserializing it. A record that would make the
            // whole document invalid can then be skipped, and the rest of the overlay still
            // applies.
            var (merged, skipped) = Apply(document, overlay, candidate => Deserialize(candidate));

            foreach (var entry in skipped)
            {
                _log.Write($"An entry of settings file '{_userFile}' is ignored: {entry}");
            }

            SkippedUserEntries = skipped;
            // The merged document is deserialized once more as a whole. The fallback for the
            // selected model is always computed against the shipped selection, never against the
            // user's choice.
            return WithAvailableModel(Deserialize(merged), settings);
        }
        catch (Exception exception) when (IsUnusableFile(exception))
        {
            _log.Write($"Settings file '{_userFile}' is not valid and is ignored: {exception.Message}");
            UserFileProblem = exception.Message;
            // The shipped values are returned, and any skipped entries from this call stay
            // cleared. A caller should check UserFileProblem before treating these values as
            // saved.
            return settings;
        }
    }

    /// <summary>
    /// Saves the differences of the edited chat settings from the values the session started with
    /// as the user settings overlay. Providers, model-field values, effort choices, and changed,
    /// added, or removed models are saved; the selected model is saved when the session changed
    /// it and is removed from the overlay when it equals the shipped selection; an edit undone
    /// before saving writes nothing.
    /// </summary>
    /// <param name="original">The values the session started with.</param>
    /// <param name="settings">The edited values.</param>
    /// <exception cref="ArgumentException">A shipped provider was removed; required providers cannot disappear.</exception>
    /// <exception cref="InvalidDataException">The shipped file is missing, unreadable, or not a valid chat settings document.</exception>
    /// <exception cref="IOException">The settings file could not be written.</exception>
    public void Save(ChatSettings original, ChatSettings settings)
    {
        ThrowIf.Argument.IsNull(original);
        ThrowIf.Argument.IsNull(settings);

        var (_, shipped) = ReadShipped();
        // This check comes before the user file is read, so a rejected save never moves a corrupt
        // user file aside.
        ThrowIfShippedProviderRemoved(settings, shipped);

        // Saving starts from the overlay already on disk, not from an empty one. Records this edit
        // leaves alone are kept as they are.
        var user = ReadUserForSave();

        // The selection is written only when this session changed it. An overlay selection from an
        // earlier save then stays untouched when other settings are edited.
        if (settings.SelectedModel != original.SelectedModel)
        {
            SetOrRemove(user, SelectedModelProperty, settings.SelectedModel, shipped.SelectedModel);
        }

        MergeProviders(user, original, settings, shipped);
        // Each record set is computed twice, once from the original values and once from the
        // edited values, both against the shipped values. Only keys whose record differs between
        // the two are rewritten.
        MergeRecords(user, "changedProviders", "provider", FindChangedProviders(original, shipped), FindChangedProviders(settings, shipped));
        MergeRecords(user, "changedModels", "id", FindChangedModels(original, shipped), FindChangedModels(settings, shipped));
        MergeRecords(user, "removedModels", "id", FindRemovedModels(original, shipped), FindRemovedModels(settings, shipped));
        MergeRecords(user, "addedModels", "id", FindAddedModels(original, shipped), FindAddedModels(settings, shipped));
        MergeRecords(user, FieldValuesProperty, FieldProperty, Serialize(original.FieldValues), Serialize(settings.FieldValues));
        MergeRecords(user, EffortChoicesProperty, ModelProperty, Serialize(original.EffortChoices), Serialize(settings.EffortChoices));

        // The text is written to a temporary file first and then moved over the target, so a
        // failed write leaves the old settings file in place.
        Directory.CreateDirectory(_userFolder);
        var temporary = _userFile + ".tmp";
        File.WriteAllText(temporary, user.ToJsonString(_options));
        File.Move(temporary, _userFile, true);
    }
}
