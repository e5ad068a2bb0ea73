/*
 * Lays out an automation scheme on numbered sheets and adds element-list pages after them. Arrange
 * splits each section's groups into GroupPart columns through Parts and Chunks. It then packs the
 * parts left to right on SheetBuilder sheets and opens a new sheet for each section and whenever a
 * part would pass the right edge. A GroupDrawing takes a part's shared Header and DeviceRows,
 * works out the vertical bands of its table, and puts symbols into the sheet's builder. Every
 * builder is built last, once the total page count is known.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using Prisarix.Acad;
using Prisarix.ASU.AddIn.Localization;
using Prisarix.ASU.AddIn.Reports.Sheets;
using Prisarix.ASU.Core.ProjectModel.Signals;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using Prisarix.Platform.Localization;
using Prisarix.Utils.Point3d;

namespace Prisarix.ASU.AddIn.Reports.AutomationScheme;

/// <summary>Размещает схему: группы приборов по порядку и таблицу сигналов.</summary>
public static partial class AutomationSchemeLayout
{
	private static readonly ImmutableArray<SignalActionPlace> Places = ImmutableArray.Create(SignalActionPlace.Field, SignalActionPlace.Cabinet, SignalActionPlace.Controller);

	private const double GroupGap = 10;
	private const double HeaderPadding = 4;
	private const double MinHeaderWidth = 40;
	private const double BodyMargin = 3;
	private const double SymbolGap = 4;
	private const double TotalsWidth = 10;
	private const double RowPadding = 4;
	private const double ChannelRowHeight = 6;
	private const double NumberZone = 6;
	private const double HeadingLine = 6;
	private const double MinCaptionZone = 20;
	private const double CaptionPadding = 4;
	private const double LineToCaption = 1;

	public static ImmutableArray<SchemeSheet> Arrange(AutomationSchemeDocument document, AutomationSchemeText text, DrawnScheme drawn)
	{
		Guard.ThrowIf.Argument.IsNull(document);
		Guard.ThrowIf.Argument.IsNull(text.Main.WidthOf, nameof(text));
		Guard.ThrowIf.Argument.IsNull(text.Signals.WidthOf, nameof(text));
		Guard.ThrowIf.Argument.IsNull(drawn);
		SheetText main = text.Main;
		var sheets = new List<SheetBuilder>();
		// Device numbers are resolved once for all sections, then looked up by device key as each
		// part is placed.
		var numbers = drawn.NumbersOf(document.Sections);
		foreach (var section in document.Sections)
		{
			// One group after another on a sheet; a group that no longer fits goes to the next sheet.
			SheetBuilder? sheet = null;
			double left = 25;
			foreach (var part in Parts(section, d => PlacedDevice.Of(d, numbers[d.Key], drawn, text), main.WidthOf))
			{
				// The first part of each section opens a fresh sheet, so sections never share one;
				// after that, a part whose right edge would pass 410 starts a new sheet. Example:
				// left 235 and a part 180 wide give 415, so the part moves to a new sheet at 25.
				if (sheet is null || left + part.Width > 410)
				{
					sheet = new SheetBuilder(sheets.Count + 1, section.Title, main.Height);
					sheets.Add(sheet);
					left = 25;
				}
				part.Draw(sheet, left, text);
				left += part.Width + GroupGap;
			}
		}
		// List pages are numbered from the page after the last scheme sheet, and count covers both
		// kinds, so every page carries the same total.
		var lists = ElementListLayout.Pages(document.Elements, main, sheets.Count + 1);
		int count = sheets.Count + lists.Length;
		// Scheme sheets keep the order they were opened in, and list pages follow with no signals
		// or symbols.
		return [.. sheets.Select(sheet => sheet.Build(count, document.Name, main.Height)), .. lists.Select(list => new SchemeSheet(list.Build(count, document.Name, main.Height), [], []))];
	}

	/// <summary>
	/// Every chunk of one group shares that group's header, rows and heading width, so its columns
	/// line up in height and header size. A group with no devices yields no chunk and so no part.
	/// </summary>
	private static ImmutableArray<GroupPart> Parts(SchemeSection section, Func<SchemeDevice, PlacedDevice> place, Func<string, double> measure)
	{
		var parts = ImmutableArray.CreateBuilder<GroupPart>();
		foreach (var group in section.Groups)
		{
			// The group heading can be the widest thing of all: no break may cut it off.
			double headingWidth = HeadingOf(group, measure).Select(line => measure(line) + 2).DefaultIfEmpty(0).Max();
			var devices = group.Devices.Select(place).ToImmutableArray();
			var rows = DeviceRows.Of(devices);
			var header = HeaderOf(group, rows, measure);

			foreach (var chunk in Chunks(devices, header.Width))
			{
				parts.Add(new GroupPart(group, header, rows, chunk, headingWidth));
			}
		}
		return parts.ToImmutable();
	}

	/// <summary>
	/// Greedy split in device order: a device that makes the part wider than 385 starts the next
	/// chunk instead. Because 385 is 410 minus the starting left of 25, a chunk that keeps to the
	/// limit fits an empty sheet.
	/// </summary>
	private static IEnumerable<ImmutableArray<PlacedDevice>> Chunks(ImmutableArray<PlacedDevice> devices, double headerWidth)
	{
		var chunk = ImmutableArray.CreateBuilder<PlacedDevice>();
		foreach (var device in devices)
		{
			chunk.Add(device);
			// A column holds at least one device, wide or not.
			if (chunk.Count > 1 && GroupPart.WidthOf(headerWidth, chunk) > 385)
			{
				chunk.RemoveAt(chunk.Count - 1);
				yield return chunk.ToImmutable();
				chunk.Clear();
				chunk.Add(device);
			}
		}
		if (chunk.Count > 0)
		{
			yield return chunk.ToImmutable();
		}
	}

	private static ImmutableArray<string> HeadingOf(SchemeGroup group, Func<string, double> measure)
	{
		// Only a non-empty title and note are wrapped, title lines first.
		return [.. new[] { group.Title, group.Note }
			.Where(text => text.Length > 0)
			.SelectMany(text => WordWrap.Of(text, 383, measure))];
	}

	/// <summary>
	/// Width is the larger of the controller label plus the widest kind, and the widest row title,
	/// each padded by 4, with a floor of 40; the controller column is what is left after the kinds.
	/// Example: controller 20, kinds 12 and titles 30 give 24 + 16 = 40 against 34, so width 40 and
	/// controller column 24.
	/// </summary>
	private static Header HeaderOf(SchemeGroup group, DeviceRows rows, Func<string, double> measure)
	{
		double controller = measure(AsuAddinLocalizationDictionary.Контроллер.GetLocalizedString()) + HeaderPadding;
		double kinds = group.Kinds.Select(measure).DefaultIfEmpty(0).Max() + HeaderPadding;
		double titles = rows.Titles.Select(measure).DefaultIfEmpty(0).Max() + HeaderPadding;
		double width = Math.Max(Math.Max(controller + kinds, titles), MinHeaderWidth);
		return new Header(width, width - kinds);
	}

	private sealed class Header(double width, double controllerColumn)
	{
		public double Width { get; } = width;
		public double ControllerColumn { get; } = controllerColumn;
	}

	/// <summary>
	/// Height counts only the field and cabinet rows; the controller Band lies below them.
	/// </summary>
	private sealed class DeviceRows
	{
		private static string FieldTitle => AsuAddinLocalizationDictionary.ПриборыПоМесту.GetLocalizedString();
		private static string CabinetTitle => AsuAddinLocalizationDictionary.ПриборыВШкафу.GetLocalizedString();
		private readonly double _field;
		private readonly double _cabinet;

		private DeviceRows(double field, double cabinet, double band)
		{
			_field = field;
			_cabinet = cabinet;
			Band = band;
		}

		public double Height => _field + _cabinet;
		public double Band { get; }
		public ImmutableArray<string> Titles
		{
			get
			{
				var titles = ImmutableArray.CreateBuilder<string>();
				if (_field > 0)
				{
					titles.Add(FieldTitle);
				}
				if (_cabinet > 0)
				{
					titles.Add(CabinetTitle);
				}
				return titles.ToImmutable();
			}
		}

		public static DeviceRows Of(ImmutableArray<PlacedDevice> devices)
		{
			return new DeviceRows(HeightOf(devices, SignalActionPlace.Field), HeightOf(devices, SignalActionPlace.Cabinet), HeightOf(devices, SignalActionPlace.Controller));
		}

		/// <summary>
		/// Measured downward from the table top: field row, then cabinet row, then the band, which
		/// every other place maps to. Example: field 18, cabinet 14, band 10 and top 200 give
		/// centers 191, 175 and 163.
		/// </summary>
		public double CenterOf(SignalActionPlace place, double top)
		{
			return place switch
			{
				SignalActionPlace.Field => top - _field / 2,
				SignalActionPlace.Cabinet => top - _field - _cabinet / 2,
				_ => top - _field - _cabinet - Band / 2,
			};
		}

		public void Draw(SheetCanvas canvas, double left, double right, double top, double textHeight)
		{
			Guard.ThrowIf.Argument.IsNull(canvas);
			if (_field > 0)
			{
				canvas.Label(left + BodyMargin / 3, CenterOf(SignalActionPlace.Field, top), FieldTitle, textHeight, RpAlign.LeftMiddle);
			}
			if (_cabinet > 0)
			{
				canvas.Label(left + BodyMargin / 3, CenterOf(SignalActionPlace.Cabinet, top), CabinetTitle, textHeight, RpAlign.LeftMiddle);
			}
			if (_field > 0 && _cabinet > 0)
			{
				// The face boundary is a row separator too.
				canvas.Line(left, top - _field, right, top - _field);
			}
		}

		/// <summary>
		/// Each device counts as the larger of its height in the place and, if it stands there, its
		/// full outline height; the row takes the tallest and adds 4 above and below. Example: an
		/// outline half height of 5 gives 10 + 8 = 18.
		/// </summary>
		private static double HeightOf(ImmutableArray<PlacedDevice> devices, SignalActionPlace place)
		{
			// По пустому месту схема остаётся без мёртвого ряда.
			double height = devices.Select(device => Math.Max(device.HeightIn(place), device.StandsIn(place) ? device.Outline.HalfHeight * 2 : 0)).DefaultIfEmpty(0).Max();
			return height > 0 ? height + 2 * RowPadding : 0;
		}
	}

	private sealed partial class GroupPart
	{
		private readonly SchemeGroup _group;
		private readonly Header _header;
		private readonly DeviceRows _rows;
		private readonly ImmutableArray<PlacedDevice> _devices;

		public GroupPart(SchemeGroup group, Header header, DeviceRows rows, ImmutableArray<PlacedDevice> devices, double headingWidth)
		{
			Guard.ThrowIf.Argument.IsNull(group);
			Guard.ThrowIf.Argument.IsNull(header);
			Guard.ThrowIf.Argument.IsNull(rows);
			_group = group;
			_header = header;
			_rows = rows;
			_devices = devices;
			// A heading wider than the devices widens the whole frame.
			Width = Math.Max(WidthOf(header.Width, devices), headingWidth);
		}

		public double Width { get; }

		/// <summary>
		/// Example: header 40 and two devices of half width 5 give 40 + 6 + 20 + 4 + 10 = 80.
		/// </summary>
		public static double WidthOf(double headerWidth, IEnumerable<PlacedDevice> devices)
		{
			Guard.ThrowIf.Argument.IsNull(devices);
			var halves = devices.Select(device => device.HalfWidth).ToList();
			return headerWidth + BodyMargin * 2 + halves.Sum() * 2 + SymbolGap * (halves.Count - 1) + TotalsWidth;
		}

		public void Draw(SheetBuilder sheet, double left, AutomationSchemeText text)
		{
			Guard.ThrowIf.Argument.IsNull(sheet);
			new GroupDrawing(this, sheet, left, text).Draw();
		}

		/// <summary>
		/// The caption zone fits the longest caption plus 4, at least 20, but is capped by the room
		/// under top less 6 for numbers, and that cap is never below 20. Example: tableTop 120, top
		/// 270, caption 30: room 144, zone 34, result 154; with room 10 the zone is 20.
		/// </summary>
		private double LineTopOver(double tableTop, double top, Func<string, double> measure)
		{
			double deepest = _devices.SelectMany(device => device.Device.Signals).Select(signal => measure(signal.Caption)).DefaultIfEmpty(0).Max();
			double zone = top - tableTop - NumberZone;
			return tableTop + Math.Min(Math.Max(deepest + CaptionPadding, MinCaptionZone), Math.Max(zone, MinCaptionZone));
		}

		private sealed partial class GroupDrawing
		{
			private readonly GroupPart _part;
			private readonly SheetBuilder _sheet;
			private readonly double _textHeight;
			private readonly double _signalHeight;
			private readonly double _left;
			private readonly double _right;
			private readonly double _headerRight;
			private readonly double _bodyRight;
			private readonly double _kindsTop;
			private readonly double _controllerTop;
			private readonly double _tableTop;
			private readonly ImmutableArray<string> _heading;
			private readonly double _lineTop;
			private readonly ConstantDictionary<string, double> _rowCenters;

			public GroupDrawing(GroupPart part, SheetBuilder sheet, double left, AutomationSchemeText text)
			{
				Guard.ThrowIf.Argument.IsNull(part);
				Guard.ThrowIf.Argument.IsNull(sheet);
				_part = part;
				_sheet = sheet;
				_textHeight = text.Main.Height;
				_signalHeight = text.Signals.Height;
				_left = left;
				_right = left + part.Width;
				_headerRight = left + part._header.Width;
				_bodyRight = _right - TotalsWidth;
				// Built bottom-up from 65: one 6-high row per kind, then the controller band, then
				// the cabinet and field rows. Example: three kinds, band 10 and rows 32 give 83,
				// 93 and 125.
				_kindsTop = 65 + part._group.Kinds.Length * ChannelRowHeight;
				_controllerTop = _kindsTop + part._rows.Band;
				_tableTop = _controllerTop + part._rows.Height;
				_heading = HeadingOf(part._group, text.Main.WidthOf);
				// The sheet top is lowered by 6 for each heading line before the caption zone is
				// sized.
				_lineTop = part.LineTopOver(_tableTop, sheet.Top - _heading.Length * HeadingLine, text.Signals.WidthOf);
				_rowCenters = RowCentersOf(part._group.Kinds, _kindsTop);
			}

			/// <summary>
			/// Row n spans down from top − 6n, so its center is top − 6n − 3.
			/// </summary>
			private static ConstantDictionary<string, double> RowCentersOf(ImmutableArray<string> kinds, double top)
			{
				var builder = ConstantDictionary.CreateBuilder<string, double>();
				for (int row = 0; row < kinds.Length; row++)
				{
					double rowTop = top - row * ChannelRowHeight;
					builder.TryAdd(kinds[row], (rowTop + (rowTop - ChannelRowHeight)) / 2);
				}
				return builder.MoveToConstant();
			}

			public void Draw()
			{
				var canvas = _sheet.Canvas;
				canvas.Rectangle(_left, 65, _right, _tableTop);
				canvas.Line(_headerRight, 65, _headerRight, _tableTop);
				for (int row = 0; row < _heading.Length; row++)
				{
					canvas.Label(_left + BodyMargin / 3, _lineTop + HeadingLine + BodyMargin / 3 + (_heading.Length - 1 - row) * HeadingLine, _heading[row], _textHeight, RpAlign.LeftBottom);
				}
				_part._rows.Draw(canvas, _left, _right, _tableTop, _textHeight);
				Controller();
				// Devices start 3 past the header line and are spaced 4 apart, the same sums
				// WidthOf reserves.
				double x = _headerRight + BodyMargin;
				foreach (var placed in _part._devices)
				{
					double center = x + placed.HalfWidth;
					Device(placed, center);
					x = center + placed.HalfWidth + SymbolGap;
				}
				Totals();
			}

			private void Device(PlacedDevice placed, double center)
			{
				// «По месту» сверху, в шкафу снизу (§2.2).
				var place = placed.Device.InCabinet ? SignalActionPlace.Cabinet : SignalActionPlace.Field;
				double y;
				// An unmoved symbol hangs from the top of its own column; a moved one is centred
				// in the row.
				if (placed.MovedTo is null)
				{
					y = ColumnTop(placed, place) - placed.Outline.HalfHeight;
				}
				else
				{
					y = _part._rows.CenterOf(place, _tableTop);
				}
				_sheet.Symbol(placed.SymbolAt(_sheet.PointAt(center, y)));
				for (int signal = 0; signal < placed.Device.Signals.Length; signal++)
				{
					Line(placed, signal, center, y);
				}
			}

			private double ColumnTop(PlacedDevice placed, SignalActionPlace row)
			{
				// The column is centred in the row, so its top is the row center plus half its
				// height there.
				return _part._rows.CenterOf(row, _tableTop) + placed.HeightIn(row) / 2;
			}
		}
	}

	/// <summary>
	/// Collects one sheet's canvas, per-channel canvases, signals and symbols until Build; Top is
	/// the height just under the title.
	/// </summary>
	private sealed class SheetBuilder
	{
		private readonly int _number;
		private readonly ImmutableArray<PlacedSignal>.Builder _signals = ImmutableArray.CreateBuilder<PlacedSignal>();
		private readonly ImmutableArray<SheetSymbol>.Builder _symbols = ImmutableArray.CreateBuilder<SheetSymbol>();
		private readonly List<(string Channel, SheetCanvas Canvas)> _parts = [];

		public SheetBuilder(int number, string title, double textHeight)
		{
			Guard.ThrowIf.Argument.IsNull(title);
			_number = number;
			Canvas = new SheetCanvas(number);
			Canvas.Title(title, textHeight);
			Top = A3Sheet.TopUnder(title);
		}

		public SheetCanvas Canvas { get; }

		public double Top { get; }

		/// <summary>
		/// One canvas per channel, made on first request, reused afterwards, and kept in
		/// first-request order.
		/// </summary>
		public SheetCanvas PartOf(string channel)
		{
			Guard.ThrowIf.Argument.IsNull(channel);
			int index = _parts.FindIndex(part => part.Channel == channel);
			if (index >= 0)
			{
				return _parts[index].Canvas;
			}
			var canvas = new SheetCanvas(_number);
			_parts.Add((channel, canvas));
			return canvas;
		}

		public void Signal(PlacedSignal signal)
		{
			// Signal x arrives relative to the canvas and is shifted by Canvas.Left, as PointAt
			// does.
			_signals.Add(signal with { X = Canvas.Left + signal.X });
		}

		/// <summary>A point of the sheet, in the sheet's own coordinates.</summary>
		public Point3d PointAt(double x, double y) => new(Canvas.Left + x, y, 0);

		public void Symbol(SheetSymbol symbol)
		{
			Guard.ThrowIf.Argument.IsNull(symbol);
			_symbols.Add(symbol);
		}

		/// <summary>
		/// Needs the final sheet count, so Arrange calls it only after all pages exist.
		/// </summary>
		public SchemeSheet Build(int sheetCount, string documentName, double textHeight)
		{
			Guard.ThrowIf.Argument.IsNull(documentName);
			var parts = ImmutableArray.ToImmutableArray(_parts.Select(part => new SheetPart(part.Channel, part.Canvas.Picture)));
			return new SchemeSheet(Canvas.Build(sheetCount, documentName, textHeight, parts), _signals.ToImmutable(), _symbols.ToImmutable());
		}
	}
}
