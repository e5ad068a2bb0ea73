using Prisarix.ASU.Core.ProjectModel.Kinds;
using Prisarix.ASU.Core.ProjectModel.Tables;
using Prisarix.Data;
using Prisarix.ObjectLib.ASU.Db.Catalog.Devices;
using Prisarix.ObjectLib.ASU.Db.Catalog.Templates;
using Prisarix.ObjectLib.ASU.Db.Kinds;
using Prisarix.ObjectLib.ASU.Db.Marking;
using Prisarix.ObjectLib.ASU.Db.Project;
using Prisarix.Common.Guard;

namespace Prisarix.ASU.Core.ProjectModel.Marking;

/// <summary>
/// Marks the elements of one project — cabinet designations, node designations,
/// per-cabinet device designations: the marking masks of their categories combined
/// with the letter codes.
/// </summary>
sealed class ProjectMarks
{
	readonly MarkingMasks _masks;
	readonly AsuLetterCodes _codes;
	readonly ProjectTree _tree;

	public ProjectMarks(
		MarkingMasks masks,
		AsuLetterCodes codes,
		ProjectTree tree)
	{
		ThrowIf.Argument.IsNull(masks);
		ThrowIf.Argument.IsNull(codes);
		ThrowIf.Argument.IsNull(tree);
		_masks = masks;
		_codes = codes;
		_tree = tree;
	}
	public NumberedMark? Cabinet(DbAsuSystemElement element)
		=> _masks.Cabinet(_codes.Cabinet, SystemCode(element));
	public NumberedMark? Node(DbAsuSystemElement element, DbAsuNodeTemplate? template)
		=> _masks.Node(NodeCode(template), SystemCode(element));
	/// <summary>
	/// The mark of a standalone device placed as a node in a system element —
	/// <see langword="null"/> when the device has no letter code.
	/// </summary>
	public NumberedMark? Device(
		DbAsuSystemElement element,
		IDbObject device,
		AsuDeviceInstallation installation)
	{
		ThrowIf.Argument.IsNull(device);
		var code = StandaloneDeviceKind.LetterCode(device, installation, _codes);
		// A device without a letter code gets no mark, so Update treats its row as manual and only
		// reserves its designation.
		return code is null ? null : _masks.Device(code, SystemCode(element));
	}
	public NumberedMark? Of(DbAsuNodeInstance node)
	{
		ThrowIf.Argument.IsNull(node);
		return Of(node, node.Element);
	}
	/// <summary>
	/// The mark of a node or a standalone device, as it has to look in the given
	/// system element — which is not always the element the node belongs to.
	/// </summary>
	public NumberedMark? Of(DbAsuNodeInstance node, DbAsuSystemElement element)
	{
		ThrowIf.Argument.IsNull(node);
		// Nodes take the node template's prefix; standalone devices take the letter code of their
		// catalog object instead.
		if (!node.IsStandalone)
			return Node(element, node.Template);
		var device = node.CatalogObject;
		// A standalone node without a catalog object has no mark.
		return device is null ? null : Device(element, device, node.Installation);
	}
	/// <summary>The mark of a cabinet device in a system element.</summary>
	public NumberedMark CabinetDevice(DbAsuSystemElement element, CabinetDeviceKind? kind)
		=> _masks.CabinetDevice(kind?.LetterCodeIn(_codes) ?? _codes.CabinetDevice, SystemCode(element));
	/// <summary>A stored cabinet with its mark.</summary>
	public StoredMark<DbAsuCabinet> Stored(DbAsuCabinet cabinet)
	{
		ThrowIf.Argument.IsNull(cabinet);
		return new(cabinet, Cabinet(cabinet.Element), _masks.IsAutomatic(MarkingCategories.Cabinets));
	}
	/// <summary>A stored node with its mark.</summary>
	public StoredMark<DbAsuNodeInstance> Stored(DbAsuNodeInstance node)
	{
		ThrowIf.Argument.IsNull(node);
		return new(
			node,
			Of(node),
			_masks.IsAutomatic(node.IsStandalone ? MarkingCategories.Devices : MarkingCategories.Nodes));
	}
	/// <summary>A stored cabinet device, marked among the cabinet's devices.</summary>
	public StoredMark<DbAsuCabinetDevice> Stored(DbAsuCabinetDevice device, DbAsuCabinet cabinet)
	{
		ThrowIf.Argument.IsNull(device);
		ThrowIf.Argument.IsNull(cabinet);
		return new(
			device,
			CabinetDevice(cabinet.Element, CabinetDeviceKind.OfRow(device.CatalogDevice)),
			_masks.IsAutomatic(MarkingCategories.CabinetDevices));
	}
	string NodeCode(DbAsuNodeTemplate? template)
	{
		var instancePrefix = template?.InstancePrefix;
		// A blank or whitespace prefix falls back to the node code; a set prefix is trimmed, so "
		// AB " gives "AB".
		return string.IsNullOrWhiteSpace(instancePrefix)
			? _codes.Node
			: instancePrefix.Trim();
	}
	string SystemCode(DbAsuSystemElement element)
		=> _tree.SystemOf(element)?.Code ?? string.Empty;
}
