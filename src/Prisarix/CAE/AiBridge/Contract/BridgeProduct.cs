using System;
using System.IO;
using System.Security.Principal;

namespace Prisarix.CAE.AiBridge.Contract;

/// <summary>
/// The product a bridge serves: the add-in and its relay derive every name they share from it
/// (the pipe, the relay's marker, the access file and the folders), so both meet when they run
/// for the same product, contract and Windows user.
/// </summary>
/// <param name="Name">The product's short name, part of every derived name.</param>
/// <param name="Title">The product's name as the user reads it.</param>
/// <param name="Contract">The contract the add-in and the relay of this product speak.</param>
public sealed record BridgeProduct(string Name, string Title, int Contract)
{
    /// <summary>
    /// The file name of the add-in's bridge error log (kept in the temporary folder).
    /// </summary>
    public string BridgeErrorLogName => $"Prisarix.{Name}.AiBridge.errors.log";

    /// <summary>
    /// The file name of the relay's error log, in <see cref="RelayFolder"/>.
    /// </summary>
    public string RelayErrorLogName => "relay.errors.log";

    /// <summary>
    /// The name of the pipe the add-in listens on for <paramref name="user"/>; the contract is part
    /// of it, so a relay of another contract does not reach this add-in.
    /// </summary>
    public string PipeNameFor(SecurityIdentifier user)
    {
        Guard.ThrowIf.Argument.IsNull(user);
        return PipeNameFor(user.Value);
    }

    /// <summary>
    /// The name of the pipe for the user whose SID value (or <see cref="BridgeContract.CurrentUserKey"/>)
    /// is <paramref name="user"/>.
    /// </summary>
    public string PipeNameFor(string user)
    {
        Guard.ThrowIf.Argument.IsNull(user);
        return $"Prisarix.{Name}.AiBridge.{Contract}.{user}";
    }

    /// <summary>
    /// The name of the marker by which a running HTTP relay of <paramref name="user"/> is known.
    /// </summary>
    public string RelayMarkerNameFor(SecurityIdentifier user)
    {
        Guard.ThrowIf.Argument.IsNull(user);
        return RelayMarkerNameFor(user.Value);
    }

    /// <summary>
    /// The name of the relay's marker for the user whose SID value (or
    /// <see cref="BridgeContract.CurrentUserKey"/>) is <paramref name="user"/>.
    /// </summary>
    public string RelayMarkerNameFor(string user)
    {
        Guard.ThrowIf.Argument.IsNull(user);
        return $"Prisarix.{Name}.McpRelay.{Contract}.{user}";
    }

    /// <summary>
    /// The folder of this product's data for the current user.
    /// </summary>
    private string Folder() =>
        Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Prisarix", Name, "AiBridge");

    /// <summary>
    /// The access file (<c>access.json</c>) that says which tools the agent may call.
    /// </summary>
    public string AccessFile() => Path.Combine(Folder(), "access.json");

    /// <summary>
    /// The folder of the relay's copies and state.
    /// </summary>
    public string RelayFolder() => Path.Combine(Folder(), "Relay");
}
