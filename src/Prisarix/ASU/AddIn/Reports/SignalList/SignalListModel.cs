namespace Prisarix.ASU.AddIn.Reports.SignalList;

using ASU.ProjectEditor;
using ASU.ProjectEditor.Cabinets;
using ASU.ProjectEditor.Cabinets.Controllers;
using ASU.ProjectEditor.Localization;
using ASU.ProjectEditor.Signals;
using Core.ProjectModel;
using Core.ProjectModel.Cabinets;
using Core.ProjectModel.Signals;
using Localization;
using ObjectLib.ASU.Db.Wiring.Ports;
using Platform;
using Platform.Localization;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Globalization;
using System.Linq;

/// <summary>The port a signal lands on (cabinet, controller, port, channel, address and marking); <see
/// cref="None"/> stands for no port at all.</summary>
public sealed record SignalListPort(PortKind Kind, string Cabinet, string Controller, string ControllerPosition,
	string Port, string Channel, string Address, string Marking)
{
	/// <summary>No port (empty cells).</summary>
	public static SignalListPort None { get; } = new(null!, string.Empty, string.Empty, string.Empty, string.Empty,
		string.Empty, string.Empty, string.Empty);

	/// <summary>A signal of the given <paramref name="kind"/> still needing a port.</summary>
	public static SignalListPort Needed(PortKind kind)
	{
		// A needed port keeps the kind but leaves every other cell empty, unlike None, whose kind
		// is null.
		Guard.ThrowIf.Argument.IsNull(kind);

		return None with { Kind = kind };
	}
}

/// <summary>One sheet: its <see cref="Name"/>, its numbered <see cref="Records"/>, and the <see
/// cref="Children"/> that follow it.</summary>
public sealed class SignalListSheet
{
	/// <summary>An empty sheet with no records and no children.</summary>
	public static SignalListSheet Empty { get; } = new(string.Empty, ImmutableArray<AsuSignalListRecord>.Empty,
		ImmutableArray<SignalListSheet>.Empty);

	public SignalListSheet(string name, ImmutableArray<AsuSignalListRecord> records,
		ImmutableArray<SignalListSheet> children)
	{
		Guard.ThrowIf.Argument.IsNull(name);

		Name = name;
		Records = records;
		Children = children;
	}

	/// <summary>Its name.</summary>
	public string Name { get; }

	/// <summary>What it reads — one row per line.</summary>
	public ImmutableArray<AsuSignalListRecord> Records { get; }

	/// <summary>What comes after it, in order.</summary>
	public ImmutableArray<SignalListSheet> Children { get; }
}

/// <summary>The signal list sheets.</summary>
public static class SignalListSheets
{
	/// <summary>Joins the module titles listed on a port without signals.</summary>
	private const string ListSeparator = ", ";

	/// <summary>The root sheet of the signal list over a <paramref name="model"/>'s cabinet layout.</summary>
	public static SignalListSheet SignalList(this AsuProjectModel model)
	{
		Guard.ThrowIf.Argument.IsNull(model);
		return model.SignalList(model.Cabinets.Layout());
	}

	/// <summary>The root sheet of the signal list over a given <paramref name="layout"/> of a
	/// <paramref name="model"/>'s cabinets.</summary>
	/// <remarks>The root's <see cref="SignalListSheet.Records"/> are every cabinet's section under its caption,
	/// the black box's last; its <see cref="SignalListSheet.Children"/> are the sections' own sheets, each with
	/// one sheet per controller as its children.</remarks>
	public static SignalListSheet SignalList(this AsuProjectModel model, CabinetLayout layout)
	{
		Guard.ThrowIf.Argument.IsNull(model);
		Guard.ThrowIf.Argument.IsNull(layout);

		// Cabinets pass no needs: only the black box carries unconnected signals.
		var cabinets = layout.Cabinets.Select(contents => Section(model,
			CabinetNames.CabinetCaption(model, contents.Cabinet), contents.Cabinet.Position,
			CabinetController.Of(contents), ImmutableArray<ConnectionNeed>.Empty)).ToImmutableArray();
		// The black box's section follows the cabinets', under its own name.
		var blackBox = layout.BlackBox;
		// An empty black box adds no section, so the root has exactly one child per cabinet in
		// that case.
		if (!blackBox.IsEmpty)
			cabinets = cabinets.Add(Section(model, BlackBoxName.Text, BlackBoxName.Text,
				CabinetController.Of(blackBox), blackBox.Needs));
		// Each section's caption is prepended here rather than inside Section, so the section
		// sheet itself opens on its first controller title, not on the cabinet caption.
		var sections = cabinets.SelectMany(section => section.Records.Prepend(AsuSignalListRecord.Caption(section.Caption)));

		// The root renumbers every section from 1 across the whole list, while each section sheet
		// and controller sheet restarts at 1, so the same row carries different numbers on
		// different sheets.
		return new SignalListSheet(string.Empty, Numbered(sections),
			cabinets.Select(section => section.Child).ToImmutableArray());
	}

	/// <summary>One cabinet's, or the black box's, section: every controller's rows under its title, then the
	/// unconnected signals under their caption, with its own sheet holding one sheet per controller.</summary>
	private static (string Caption, ImmutableArray<AsuSignalListRecord> Records, SignalListSheet Child) Section(
		AsuProjectModel model, string caption, string name, ImmutableArray<CabinetController> cabinetControllers,
		ImmutableArray<ConnectionNeed> needs)
	{
		var controllers = cabinetControllers.Select(controller => Controller(controller.Title,
			controller.Parts.SelectMany(part => PortRows(controller.CabinetPosition, part, model)))).ToImmutableArray();

		var unconnected = needs.InDisplayOrder().SelectMany(need => need.Connections.Select(signal =>
			AsuSignalListRecord.Row(SignalListSignal.Of(signal, model), SignalListPort.Needed(need.Kind),
				string.Empty))).ToImmutableArray();
		// Controller rows go first, then the unconnected rows; the unconnected caption is added
		// only when there are such rows, so a section without them ends on its last controller.
		var sectionRows = controllers.SelectMany(controller => controller.Records.Prepend(
				AsuSignalListRecord.Caption(controller.Title))).Concat(unconnected.IsEmpty
			? unconnected
			: unconnected.Prepend(AsuSignalListRecord.Caption(LocalizationManagerExtension
				.GetLocalizedString(AsuAddinLocalizationDictionary.НеПодключены))))
			.ToImmutableArray();
		// Controller sheet names join the section name and the controller title with a space; two
		// controllers with the same title in one section give sheets with the same name.
		var sections = controllers.Select(controller => new SignalListSheet($"{name} {controller.Title}",
			Numbered(controller.Records), ImmutableArray<SignalListSheet>.Empty)).ToImmutableArray();
		return (caption, sectionRows, new SignalListSheet(name, Numbered(sectionRows), sections));
	}

	/// <summary>One controller's rows with its title.</summary>
	private static (string Title, ImmutableArray<AsuSignalListRecord> Records) Controller(string title,
		IEnumerable<AsuSignalListRecord> rows) => (title, rows.ToImmutableArray());

	/// <summary>One controller <paramref name="part"/>'s rows in <paramref name="cabinet"/>: every port with its
	/// signals, or as a free port, then the signals of each type left without a port.</summary>
	private static IEnumerable<AsuSignalListRecord> PortRows(string cabinet, ControllerPart part,
		AsuProjectModel model)
	{
		// The cabinet and controller cells are shared by every row of this part; each port row
		// adds its own cells on top with a with-expression.
		var device = SignalListPort.None with
		{
			Cabinet = cabinet,
			Controller = part.Title,
			ControllerPosition = part.Position,
		};

		foreach (var port in part.Fill.Ports)
		{
			var onPort = device with
			{
				Kind = port.Kind,
				Port = port.Label,
				Channel = port.Channel.ToString(CultureInfo.InvariantCulture),
				Marking = port.Marking,
			};
			// A port with signals yields one row per signal, each overriding the port's marking
			// with the signal's own; an empty port yields exactly one row, so every port appears
			// at least once.
			if (!port.Signals.IsEmpty)
				foreach (var equipment in port.Signals)
					yield return AsuSignalListRecord.Row(SignalListSignal.Of(equipment.Signal, model), onPort with
					{
						Address = equipment.Address,
						Marking = equipment.Marking,
					}, equipment.LacksAddress ? LocalizationManagerExtension
						.GetLocalizedString(AsuAddinLocalizationDictionary.НеХватилоАдреса) : string.Empty);
			else
			{
				// Modules occupying a free port are listed by title, e.g. two modules give "A, B";
				// with none the port reads as spare.
				var modules = part.ModuleTitlesOn(port);
				yield return AsuSignalListRecord.Row(SignalListSignal.Free(modules.IsEmpty
					? LocalizationManagerExtension.GetLocalizedString(AsuAddinLocalizationDictionary.Резерв)
					: string.Join(ListSeparator, modules)), onPort, string.Empty);
			}
		}

		// Signals left without a port come after all ports, in display order of their type, with
		// no port, channel or address, only the cabinet, controller and kind.
		foreach (var type in part.Fill.Types.InDisplayOrder())
			foreach (var signal in type.Unplaced)
				yield return AsuSignalListRecord.Row(SignalListSignal.Of(signal, model), device
					with { Kind = type.Signals.Kind }, LocalizationManagerExtension
						.GetLocalizedString(AsuAddinLocalizationDictionary.НеХватилоПорта));
	}

	/// <summary>The record <paramref name="rows"/>, each but the captions numbered from 1.</summary>
	private static ImmutableArray<AsuSignalListRecord> Numbered(IEnumerable<AsuSignalListRecord> rows)
	{
		var numbered = ImmutableArray.CreateBuilder<AsuSignalListRecord>();
		var number = 0;

		foreach (var row in rows)
			numbered.Add(row.IsCaption ? row : row.Numbered(++number));

		return numbered.ToImmutable();
	}
}
