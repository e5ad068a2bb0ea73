using System;
using System.Collections.Immutable;
using System.Globalization;
using System.Linq;
using Prisarix.Data;
using Prisarix.OPS.Db.DbTables.TrainDevices;
using Prisarix.ObjectLib.ASU.Db.Catalog.Devices;
using Prisarix.ObjectLib.ASU.Db.Wiring.Ports;

namespace Prisarix.ASU.Assistant.Catalog;

/// <summary>
/// One numbered port of a piece of equipment, as a person says it.
/// </summary>
/// <remarks>
/// <para>
/// A piece of equipment does not name its ports; it has a set of
/// connections, and a person tells them apart by number and by label.
/// </para>
/// <para>
/// Numbering is one-based and assigned in connection order.
/// </para>
/// </remarks>
/// <param name="Number">One-based position of the port.</param>
/// <param name="Label">The port's label, as the device defines it.</param>
/// <param name="Connection">The train connection that carries it.</param>
public readonly record struct NumberedPort(
    int Number,
    string Label,
    DbOpsTrainKitItem Connection)
{
    /// <summary>
    /// The numbered ports of <paramref name="device"/>, in order.
    /// </summary>
    /// <param name="device">The equipment to read.</param>
    /// <returns>The ports; empty when the device has none.</returns>
    public static ImmutableArray<NumberedPort> Of(IDbObject device)
    {
        // A null device counts as one with no connections, so every lookup on it yields nothing
        // instead of throwing.
        var connections = device is null
            ? ImmutableArray<DbOpsTrainKitItem>.Empty
            : device.Connections();

        // Labels are read from the same connection array in one pass, so labels[index] lines up
        // with the connection at that index.
        var labels = PortLabels.Of(connections);

        // Number is index plus one: the third connection becomes port 3, titled "3: <label>".
        return connections
            .Select((connection, index) =>
                new NumberedPort(index + 1, labels[index], connection))
            .ToImmutableArray();
    }

    /// <summary>
    /// Tries to find the port with <paramref name="number"/>.
    /// </summary>
    /// <param name="device">The equipment to search.</param>
    /// <param name="number">One-based port number.</param>
    /// <returns>The port; <c>null</c> when there is none.</returns>
    public static NumberedPort? Find(IDbObject device, int number)
        => Of(device).Where(port => port.Number == number).Select(port => (NumberedPort?)port).FirstOrDefault();

    /// <summary>
    /// Tries to find the port named by the number or the label.
    /// </summary>
    /// <param name="device">The equipment to search.</param>
    /// <param name="connection">
    /// A port number (<c>1</c>, <c>2</c>, ...) or a port label,
    /// compared without regard to letter case.
    /// </param>
    /// <returns>The port; <c>null</c> when there is none.</returns>
    /// <remarks>
    /// <para>A bare number is read as a port number.</para>
    /// </remarks>
    public static NumberedPort? Named(IDbObject device, string connection)
    {
        // The text is trimmed before use, so " B " matches label "B"; a null argument is rejected
        // here rather than failing in Trim.
        Guard.ThrowIf.Argument.IsNull(connection);

        var text = connection.Trim();

        // NumberStyles.None takes digits only, so "2" finds port 2 while "-1", "+2" and "2.0" fall
        // through to a label match; a label made only of digits can never be found by label.
        return int.TryParse(text, NumberStyles.None, CultureInfo.InvariantCulture, out var number)
            ? Find(device, number)
            : Of(device).Where(port => string.Equals(
                    port.Label, text, StringComparison.CurrentCultureIgnoreCase))
                .Select(port => (NumberedPort?)port)
                .FirstOrDefault();
    }

    /// <summary>
    /// Tries to find the port that carries the given train connection.
    /// </summary>
    /// <param name="device">The equipment to search.</param>
    /// <param name="trainId">The train connection id to look for.</param>
    /// <returns>The port; <c>null</c> when there is none.</returns>
    public static NumberedPort? WithId(IDbObject device, int trainId)
        => Of(device).Where(port => port.Connection.TrainId == trainId).Select(port => (NumberedPort?)port).FirstOrDefault();

    /// <summary>
    /// The ports of <paramref name="device"/> for presentation, as
    /// numbered, labelled entries.
    /// </summary>
    /// <param name="device">The equipment to read.</param>
    /// <returns>The presentations; empty when the device has none.</returns>
    public static ImmutableArray<string> TitlesOf(IDbObject device)
        => Of(device).Select(port => port.Title).ToImmutableArray();

    /// <summary>
    /// The presentation of the port: <c>2: B</c>.
    /// </summary>
    public string Title => $"{Number}: {Label}";
}
