using System;
using Prisarix.ASU.Arrangement;
using Prisarix.ASU.ProjectEditor.Localization;
using Prisarix.ObjectLib.ASU.Db.Project;
using Prisarix.Platform;
using Prisarix.Platform.Localization;

namespace Prisarix.ASU.ProjectEditor.Arrangement;

/// <summary>
/// A part's geometry together with how the editor shows it, its properties, and its edit commands.
/// </summary>
/// <remarks>
/// The properties wrapper and the edits are built by the part's own kind, so opening it needs nothing
/// more than delegates.
/// </remarks>
public sealed class ArrangedPartView
{
	/// <summary>
	/// Moving and property creation are held as delegates chosen by the factory, so each part kind
	/// supplies its own behaviour.
	/// </summary>
	private readonly Action<double, double> _moveTo;
	private readonly Func<object> _properties;

	private ArrangedPartView(
		ArrangedPart part,
		string title,
		PartLook look,
		ArrangedKey? device,
		string? removeQuestion,
		Action<double, double> moveTo,
		Func<object> properties)
	{
		Part = part;
		Title = title;
		Look = look;
		Device = device;
		RemoveQuestion = removeQuestion;
		_moveTo = moveTo;
		_properties = properties;
	}

	/// <summary>
	/// The part itself: its kind, key and bounds.
	/// </summary>
	public ArrangedPart Part { get; }

	/// <summary>
	/// Caption of the part.
	/// </summary>
	public string Title { get; }

	/// <summary>
	/// Where the part falls on the cabinet's plate.
	/// </summary>
	public PlateRect Bounds => Part.Bounds;

	/// <summary>
	/// How the part is drawn.
	/// </summary>
	public PartLook Look { get; }

	/// <summary>
	/// Whether the part sits outside the plate or overlaps another part.
	/// </summary>
	public bool IsFaulty => Part.IsOutsidePlate || Part.Overlaps;

	/// <summary>
	/// The device inside the part, or <c>null</c> when the part carries no device.
	/// </summary>
	public ArrangedKey? Device { get; }

	/// <summary>
	/// Question asked before removing the part, or <c>null</c> for a device.
	/// </summary>
	public string? RemoveQuestion { get; }

	/// <summary>
	/// Creates a fresh properties object every time it is asked.
	/// </summary>
	public object CreateProperties() => _properties();

	/// <summary>
	/// Moves the part.
	/// </summary>
	public void MoveTo(double x, double y) => _moveTo(x, y);

	/// <summary>
	/// Devices get no removal question and carry their own key as the device, unlike rails and
	/// ducts.
	/// </summary>
	internal static ArrangedPartView Of(ArrangedDevice device, CabinetArrangement arrangement, PartEditing editing, AsuPlacementSurface inSight)
	{
		Guard.ThrowIf.Argument.IsNull(device, nameof(device));
		Guard.ThrowIf.Argument.IsNull(arrangement, nameof(arrangement));
		Guard.ThrowIf.Argument.IsNull(editing, nameof(editing));

		// A device missing from the catalog still gets a caption, prefixed with its position.
		var title = device.Device?.DbName ?? AsuProjectEditorLocalizationDictionary.ПриборНеНайден.GetLocalizedString();
		return new ArrangedPartView(
			device,
			$"{device.Position} {title}",
			PartLook.Device,
			device.Key,
			removeQuestion: null,
			moveTo: (x, y) => editing.Arrangements.Place(new(arrangement.Cabinet, device.Side ?? inSight), device.Key, x, y),
			properties: () => new PlacedDeviceProperties(device, arrangement, editing, inSight));
	}

	internal static ArrangedPartView Of(ArrangedRail rail, PartEditing editing)
	{
		Guard.ThrowIf.Argument.IsNull(rail, nameof(rail));
		Guard.ThrowIf.Argument.IsNull(editing, nameof(editing));
		return OfStrip(rail, PartLook.Rail, AsuProjectEditorLocalizationDictionary.УдалитьРейку_0, editing);
	}

	internal static ArrangedPartView Of(ArrangedDuct duct, PartEditing editing)
	{
		Guard.ThrowIf.Argument.IsNull(duct, nameof(duct));
		Guard.ThrowIf.Argument.IsNull(editing, nameof(editing));
		return OfStrip(duct, PartLook.Duct, AsuProjectEditorLocalizationDictionary.УдалитьКороб_0, editing);
	}

	/// <summary>
	/// Rails and ducts differ only in look and question text; both move through their placement and
	/// show strip properties.
	/// </summary>
	static ArrangedPartView OfStrip(ArrangedStrip strip, PartLook look, AsuProjectEditorLocalizationDictionary removeQuestion, PartEditing editing)
	{
		// The fallback title also fills the removal question, so it always has a name to show.
		var title = strip.Material?.DbName ?? AsuProjectEditorLocalizationDictionary.ОборудованиеНеНайденоВБазе.GetLocalizedString();
		return new ArrangedPartView(
			strip,
			title,
			look,
			device: null,
			removeQuestion.GetLocalizedString().Format(title),
			moveTo: (x, y) => editing.Arrangements.Move(strip.Placement, x, y),
			properties: () => new StripProperties(strip, editing));
	}
}
