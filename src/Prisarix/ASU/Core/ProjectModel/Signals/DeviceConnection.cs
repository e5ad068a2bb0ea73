using System;
using System.Collections.Immutable;
using Prisarix.ASU.Core.ProjectModel.Marking;
using Prisarix.Data;
using Prisarix.Guard;
using Prisarix.ObjectLib.ASU.Db.Catalog.Devices;
using Prisarix.ObjectLib.ASU.Db.Catalog.Templates;
using Prisarix.ObjectLib.ASU.Db.Project;
using Prisarix.ObjectLib.ASU.Db.Signals;
using Prisarix.OPS.Db.DbTables.TrainDevices;
using Prisarix.OPS.Db.Enums;

namespace Prisarix.ASU.Core.ProjectModel.Signals;

/// <summary>
/// One KIP connection of the device linked to the node (section 11.1.1): the node holding it, the
/// unit, the device, and the connection channel itself.
/// </summary>
/// <param name="Node">Node instance the device is linked to.</param>
/// <param name="UnitIndex">Position of the unit on the node instance (a single-position catalog unit may be materialized as several units).</param>
/// <param name="Unit">Unit of the node instance holding the device.</param>
/// <param name="Device">Device itself (input device, terminal and so on).</param>
/// <param name="ConnectionIndex">Position of the connection within the device.</param>
/// <param name="Connection">Connection channel, including its link type.</param>
public readonly record struct DeviceConnection(
	DbAsuNodeInstance Node,
	int UnitIndex,
	DbAsuNodeTemplateUnit Unit,
	IDbObject Device,
	int ConnectionIndex,
	DbOpsTrainKitItem Connection) : IUnitSignal
{
	/// <summary>
	/// Composed name of the connection signal: design tag of the device plus connection number, when the device has several.
	/// </summary>
	/// <param name="masks">Marking masks used for composing the name.</param>
	public string TagBy(MarkingMasks masks)
	{
		Guard.ThrowIf.Argument.IsNull(masks, nameof(masks));
		// The number is empty for a device with a single connection, so the tag then reduces to
		// the device tag alone.
		return masks.SignalTag(DeviceTagBy(masks), ConnectionNumber);
	}

	/// <summary>
	/// Design tag of the device linked to the node.
	/// </summary>
	/// <param name="masks">Marking masks used for composing the tag.</param>
	public string DeviceTagBy(MarkingMasks masks)
	{
		Guard.ThrowIf.Argument.IsNull(masks, nameof(masks));
		// Delegates to the static form so tags for units without a connection are composed by the
		// same rule.
		return DeviceTagOf(masks, Node, Unit, UnitIndex);
	}

	/// <summary>
	/// Composed name of the connection signal from the device position alone, plus connection number, when the device has several.
	/// </summary>
	/// <param name="masks">Marking masks used for composing the name.</param>
	public string PositionTagBy(MarkingMasks masks)
	{
		Guard.ThrowIf.Argument.IsNull(masks, nameof(masks));
		// Unlike TagBy, no node instance name enters this name, so two nodes with equal positions
		// yield equal names here.
		return masks.SignalTag(DevicePosition, ConnectionNumber);
	}

	/// <summary>
	/// Device position ("место" data property value) of the device's unit on the node instance; for a standalone node it is the instance name itself (sections 14.2.12, 15.2.37).
	/// </summary>
	public string DevicePosition =>
		PositionOf(Node, Unit, UnitIndex);

	/// <summary>
	/// True for a node that is not standalone whose unit does not carry the device position ("место" data property).
	/// </summary>
	public bool LacksPosition =>
		!Node.IsStandalone && Unit.Position.Trim().Length == 0;

	/// <summary>
	/// True, if the device has the analog input type (section 11.4.1).
	/// </summary>
	public bool IsAnalog =>
		Connection.ConnectionType()
			is { LinkType: OpsLinkTypeEnum.KIP_INPUT, IoChannelType: IoChannelType.ANALOG };

	/// <summary>
	/// True, if the connection has the loop input link kind.
	/// </summary>
	public bool IsLoop =>
		Connection.ConnectionType().LinkKind() == OpsLinkTypeEnum.KIP_LOOP_INPUT;

	/// <summary>
	/// Connection signal identity (section 15.2.25).
	/// </summary>
	public SignalKey Key => new(Node.DbId, Unit.UnitId, Connection.TrainId);

	/// <summary>
	/// Identity of the device carried by the connected unit, within its node (section 13.5.6).
	/// </summary>
	public DeviceKey DeviceKey => new(Node.DbId, Unit.UnitId);

	/// <summary>
	/// Unit of the node template holding the device, or null when the node lacks a template
	/// (section 14.2.3).
	/// </summary>
	public DbAsuNodeTemplateUnit? TemplateHolder =>
		Node.Template?.HolderOf(Unit, Connection);

	/// <summary>
	/// Device position ("место" data property) of a unit on a node instance; for a standalone node it is the instance name itself (sections 14.2.12, 15.2.37).
	/// </summary>
	/// <param name="node">Node instance owning the unit.</param>
	/// <param name="unit">Unit being described.</param>
	/// <param name="unitIndex">Position of the unit on the node instance.</param>
	private static string PositionOf(DbAsuNodeInstance node, DbAsuNodeTemplateUnit unit, int unitIndex) =>
		node.IsStandalone ? node.InstanceName : unit.PositionOrPlace(unitIndex);

	/// <summary>
	/// Design tag of a device linked to a node: its position on a node, or the node's instance name on a standalone node (sections 14.2.12, 15.2.37).
	/// </summary>
	/// <param name="masks">Marking masks used for composing the tag.</param>
	/// <param name="node">Node instance carrying the device.</param>
	/// <param name="unit">Unit carrying the device.</param>
	/// <param name="unitIndex">Position of the unit on the node instance.</param>
	public static string DeviceTagOf(MarkingMasks masks, DbAsuNodeInstance node, DbAsuNodeTemplateUnit unit, int unitIndex)
	{
		Guard.ThrowIf.Argument.IsNull(masks, nameof(masks));
		Guard.ThrowIf.Argument.IsNull(node, nameof(node));
		Guard.ThrowIf.Argument.IsNull(unit, nameof(unit));
		// A standalone node passes an empty node part because its instance name already serves as
		// the position; passing it twice would repeat it in the tag.
		return masks.DeviceTag(node.IsStandalone ? string.Empty : node.InstanceName, PositionOf(node, unit, unitIndex));
	}

	/// <summary>
	/// Number of the connection within its device: empty for a single connection, otherwise one-based (the device "-X8" with connections 1 and 2).
	/// </summary>
	private string ConnectionNumber =>
		Device.Connections().Length <= 1 ? string.Empty : Number(ConnectionIndex);

	/// <summary>
	/// Connections are stored zero-based but numbered from one, so index 1 gives "2"; invariant
	/// culture keeps digits stable across locales.
	/// </summary>
	private static string Number(int index) =>
		(index + 1).ToString(System.Globalization.CultureInfo.InvariantCulture);
}
