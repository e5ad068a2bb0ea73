namespace Prisarix.AgentChat.Settings;

using System;
using System.Collections.Immutable;
using Prisarix.AgentChat.Hosting;
using Prisarix.AgentChat.Models;
using Prisarix.AgentChat.Models.GigaChat;
using Prisarix.AgentChat.Sessions;
using Prisarix.Scaffolding;


/// <summary>
/// The current settings with the clients made from them, replaced in one step when the settings change.
/// The clients are replaced together with the settings, because the keys and the trust live in the
/// clients.
/// </summary>
internal sealed class ChatConfiguration : Disposable
{
    private readonly SettingsStore _store;
    private readonly Func<ChatSettings, IModelClientFactory> _createClients;
    private readonly ChatActivity _activity;

    /// <summary>
    /// Initializes a new instance of the <see cref="ChatConfiguration"/> class reading the settings
    /// through <paramref name="store"/>, making the clients with <paramref name="createClients"/>
    /// and changing nothing while <paramref name="activity"/> has any work in progress.
    /// </summary>
    public ChatConfiguration(SettingsStore store, Func<ChatSettings, IModelClientFactory> createClients, ChatActivity activity)
    {
        Guard.ThrowIf.Argument.IsNull(store);
        Guard.ThrowIf.Argument.IsNull(createClients);
        Guard.ThrowIf.Argument.IsNull(activity);

        this._store = store;
        this._createClients = createClients;
        this._activity = activity;
        // The clients are made from the loaded settings, so they start in step with Current.
        this.Current = store.Load();
        this.Shipped = store.LoadShipped();
        this.Clients = createClients(this.Current);
    }

    /// <summary>
    /// Occurs when the settings and the clients are replaced.
    /// </summary>
    public event EventHandler? Changed;

    /// <summary>
    /// Gets the current settings.
    /// </summary>
    public ChatSettings Current { get; private set; }

    /// <summary>
    /// Gets the settings shipped with the application.
    /// </summary>
    public ChatSettings Shipped { get; }

    /// <summary>
    /// Gets the clients built from the settings, replaced together with them.
    /// </summary>
    public IModelClientFactory Clients { get; private set; }

    /// <summary>
    /// Gets why <c>settings.xml</c> of the settings folder could not be read, so the settings
    /// window can show the problem; <see langword="null"/> when it was read or absent.
    /// </summary>
    public string? UserFileProblem => this._store.UserFileProblem;

    /// <summary>
    /// Gets the entries of <c>settings.xml</c> that were skipped, so the settings window can say
    /// which of them were ignored; empty when none was skipped.
    /// </summary>
    public ImmutableArray<string> SkippedUserEntries => this._store.SkippedUserEntries;

    /// <summary>
    /// Saves the <paramref name="settings"/> and replaces the settings and the clients with them.
    /// </summary>
    /// <exception cref="InvalidOperationException">an answer or a summary is running.</exception>
    public void Save(ChatSettings settings)
    {
        Guard.ThrowIf.Argument.IsNull(settings);

        // The check comes before the store is touched, so a refused change leaves neither the file
        // nor the current settings altered.
        if (this._activity.IsBusy)
        {
            throw new InvalidOperationException(
                "The settings cannot be changed while an answer or a summary is running.");
        }

        // The store gets the current settings too, so it can write only what differs from them.
        this._store.Save(this.Current, settings);

        // The settings are read back after saving rather than taking the given ones, so Current
        // holds what the store actually kept, with any entries it skipped or changed.
        var saved = this._store.Load();
        // The new clients are made before anything is replaced, so if making them throws, Current
        // and Clients still match each other and the old clients stay in use.
        var clients = this._createClients(saved);
        // The old clients are held until the handlers of Changed have run, because a handler may
        // still reach them before it picks up the new ones.
        var previousClients = this.Clients;
        // Current and Clients are set one after the other with nothing between them that can
        // throw, so they never stay out of step.
        this.Current = saved;
        this.Clients = clients;
        // The old clients are disposed only after Changed, so no handler sees a disposed client
        // through Clients.
        this.Changed?.Invoke(this, EventArgs.Empty);
        (previousClients as IDisposable)?.Dispose();
    }

    /// <inheritdoc/>
    protected override void FreeManagedResources()
        => (this.Clients as IDisposable)?.Dispose();
}
