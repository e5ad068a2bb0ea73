using System.Globalization;
using System.Linq;
using Prisarix.Acad;
using Prisarix.ASU.AddIn.Localization;
using Prisarix.ASU.Core.ProjectModel.Signals;
using Prisarix.Platform.Localization;

namespace Prisarix.ASU.AddIn.Reports.AutomationScheme;

public static partial class AutomationSchemeLayout
{
	private sealed partial class GroupPart
	{
		private sealed partial class GroupDrawing
		{
			/// <summary>
			/// The controller's part of the table: the controller band over the rows of the kinds, the title
			/// «Контроллер» beside them, the title of each kind in its row and the column of the totals.
			/// </summary>
			private void Controller()
			{
				var canvas = _sheet.Canvas;
				double kindsLeft = _left + _part._header.ControllerColumn;
				// The controller's part is cut off from the devices' rows above it.
				canvas.Line(_left, _controllerTop, _right, _controllerTop);
				if (_part._rows.Band > 0)
				{
					// The band of the actions done by the controller itself lies over the kinds.
					canvas.Line(kindsLeft, _kindsTop, _right, _kindsTop);
				}
				canvas.Label(_left + BodyMargin / 3, (65 + _controllerTop) / 2,
					AsuAddinLocalizationDictionary.Контроллер.GetLocalizedString(), _textHeight, RpAlign.LeftMiddle);
				canvas.Line(kindsLeft, 65, kindsLeft, _controllerTop);

				var kinds = _part._group.Kinds;
				for (int row = 0; row < kinds.Length; row++)
				{
					double rowBottom = _kindsTop - (row + 1) * ChannelRowHeight;
					// The lowest row ends on the table's own edge.
					if (row < kinds.Length - 1)
					{
						canvas.Line(kindsLeft, rowBottom, _right, rowBottom);
					}
					canvas.Label(kindsLeft + BodyMargin / 3, _rowCenters[kinds[row]], kinds[row], _textHeight, RpAlign.LeftMiddle);
				}

				// The totals column runs the whole height of the table.
				canvas.Line(_bodyRight, 65, _bodyRight, _tableTop);
			}

			/// <summary>
			/// The totals column: in the row of each kind, how many signals of the part's devices are of that kind.
			/// </summary>
			private void Totals()
			{
				var counts = _part._devices
					.SelectMany(placed => placed.Device.Signals)
					.GroupBy(signal => signal.Kind.Title)
					.ToDictionary(kind => kind.Key, kind => kind.Count());
				double x = (_bodyRight + _right) / 2;
				foreach (var kind in _part._group.Kinds)
				{
					// A kind no signal of this part asks for shows no count rather than a zero.
					if (counts.TryGetValue(kind, out int count) && _rowCenters.TryGetValue(kind, out double y))
					{
						_sheet.Canvas.Label(x, y, count.ToString(CultureInfo.InvariantCulture), _textHeight, RpAlign.MiddleCenter);
					}
				}
			}

			/// <summary>
			/// The line of the signal <paramref name="signal"/> of the device: from the top of the lines, where its
			/// number and caption stand, through the device down to the row of its kind at the controller, with the
			/// signal's actions along it. The line goes on the part of the sheet of its channel.
			/// </summary>
			private void Line(PlacedDevice placed, int signal, double center, double y)
			{
				var scheme = placed.Device.Signals[signal];
				double offset = placed.OffsetOf(signal);
				double x = center + offset;
				int number = placed.Numbers[signal];
				var canvas = _sheet.PartOf(scheme.Kind.Channel);
				// A kind the group lists no row for ends the line on the table's lower edge.
				double bottom = _rowCenters.TryGetValue(scheme.Kind.Title, out double row) ? row : 65;

				if (placed.MovedTo is null)
				{
					// The line stops at the outline and goes on beneath it.
					double reach = placed.Outline.ReachAt(offset);
					canvas.Line(x, _lineTop, x, y + reach);
					canvas.Line(x, y - reach, x, bottom);
				}
				else
				{
					// The device stands elsewhere: the line runs through, and a break at the device carries the
					// number so both ends can be matched.
					canvas.Line(x, _lineTop, x, bottom);
					if (placed.BreakOf(signal) is { } picture)
					{
						canvas.Add(picture);
					}
				}

				_sheet.Canvas.Label(x, _lineTop + NumberZone / 2, number.ToString(CultureInfo.InvariantCulture), _signalHeight, RpAlign.MiddleCenter);
				if (scheme.Caption.Length > 0)
				{
					_sheet.Canvas.VerticalLabel(x - LineToCaption, _tableTop + CaptionPadding / 2, scheme.Caption, _signalHeight);
				}
				_sheet.Signal(new PlacedSignal(number, x, _lineTop, bottom));

				foreach (var place in Places)
				{
					foreach (var (action, actionY) in placed.ActionsIn(signal, place, ColumnTop(placed, place)))
					{
						_sheet.Symbol(action.SymbolAt(_sheet.PointAt(x, actionY), number, scheme.Kind.Channel));
					}
				}
			}
		}
	}
}
