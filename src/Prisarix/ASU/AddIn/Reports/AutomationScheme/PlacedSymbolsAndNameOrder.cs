/*
 * Lays out the device and action symbols of an automation scheme and orders and abbreviates names
 * shown on it. PlacedDevice builds one PlacedAction for each action of each of its signals,
 * derives the spacing between signal lines from the action widths, and answers the layout
 * questions a caller asks while placing columns: line offsets, column heights, action ordinates,
 * symbols and line breaks. A symbol that the drawn scheme records as moved is drawn at its new
 * position, with a line break carrying the signal number. NameRanges writes runs of consecutively
 * numbered names as ranges, and PositionOrder compares strings with their digit runs taken as
 * numbers.
 */
using System;
using System.Collections.Immutable;
using System.Globalization;
using System.Linq;
using Prisarix.ASU.Core.ProjectModel.Signals;
using Prisarix.ASU.Core.ProjectModel.Schemes;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using Prisarix.Utils.Point3d;

namespace Prisarix.ASU.AddIn.Reports.AutomationScheme
{
    public static class NameRanges
    {
        const string Separator = ", ";
        const string RangeMark = "…";

        const int ShortestRange = 3;

        /// <summary>
        /// Groups neighbours that Follows links into runs and writes each run through AppendRun;
        /// for ["T1","T2","T3","T5","T6"] the runs are T1–T3 and T5–T6, giving "T1…T3, T5, T6". An
        /// empty array gives an empty string.
        /// </summary>
        public static string Of(System.Collections.Immutable.ImmutableArray<string> names)
        {
            var text = new System.Text.StringBuilder();
            var first = 0;
            // The loop goes one step past the last index so that the final run is flushed when
            // second reaches names.Length.
            for (var second = 1; second <= names.Length; second++)
            {
                if (second < names.Length && Follows(names[second - 1], names[second]))
                {
                    continue;
                }
                AppendRun(text, names, first, second - 1);
                first = second;
            }
            return text.ToString();
        }

        static void AppendRun(System.Text.StringBuilder text, System.Collections.Immutable.ImmutableArray<string> names, int first, int last)
        {
            // Only runs of three or more collapse to "first…last"; a run of two is listed name by
            // name, since a range would save nothing.
            if (last - first + 1 >= ShortestRange)
            {
                Append(text, names[first] + RangeMark + names[last]);
                return;
            }
            for (var index = first; index <= last; index++)
            {
                Append(text, names[index]);
            }
        }

        static void Append(System.Text.StringBuilder text, string name)
        {
            // The separator is written before every entry except the first, so the text never
            // starts or ends with one.
            text.Append(text.Length == 0 ? string.Empty : Separator).Append(name);
        }

        /// <summary>
        /// True when both names share the same prefix and the number of name is one more than that
        /// of previous: "K9" then "K10" gives ("K",9) and ("K",10), so true; "K9" then "L10" is
        /// false. A previous name without trailing digits never has a follower.
        /// </summary>
        internal static bool Follows(string previous, string name)
        {
            Guard.ThrowIf.Argument.IsNull(previous, nameof(previous));
            Guard.ThrowIf.Argument.IsNull(name, nameof(name));

            var (start, number) = Split(previous);
            var (rest, next) = Split(name);
            return number is not null && next == number + 1 && rest == start;
        }

        /// <summary>
        /// Splits off the trailing digit run: "AB12" gives ("AB",12) and "12" gives ("",12). With
        /// no trailing digits the parse of an empty span fails, so "AB" gives ("AB", null); a digit
        /// run too large for int also gives the whole name and null.
        /// </summary>
        static (string Prefix, int? Number) Split(string name)
        {
            var index = name.Length;
            while (index > 0 && char.IsDigit(name[index - 1]))
            {
                index--;
            }

            return int.TryParse(name.AsSpan(index), NumberStyles.None, CultureInfo.InvariantCulture, out var number)
                ? (name.Substring(0, index), number)
                : (name, null);
        }
    }

    /// <summary>
    /// The action of one signal on its device.
    /// </summary>
    internal sealed class PlacedAction
    {
        readonly SchemeActionKey _key;
        readonly SymbolShape _shape;
        readonly AutomationSchemeText _text;

        PlacedAction(SchemeActionKey key, SchemeAction action, DrawnScheme drawn, AutomationSchemeText text)
        {
            _key = key;
            Action = action;
            MovedTo = drawn.MovedToOf(key);
            _text = text;
            // The shape depends on the action's designation and on whether it stands in the
            // cabinet; its outline is measured as a single line with pitch 0.
            _shape = SymbolShape.OfAction(action.Designation, action.Place == SignalActionPlace.Cabinet);
            Outline = _shape.OutlineOf(1, 0, text.Main);
        }

        public SchemeAction Action { get; }

        public Point3d? MovedTo { get; }

        public IDeviceOutline Outline { get; }

        public static PlacedAction Of(
            SchemeActionKey key,
            SchemeAction action,
            DrawnScheme drawn,
            AutomationSchemeText text)
        {
            Guard.ThrowIf.Argument.IsNull(action, nameof(action));
            Guard.ThrowIf.Argument.IsNull(drawn, nameof(drawn));

            return new PlacedAction(key, action, drawn, text);
        }

        /// <summary>
        /// Draws at MovedTo when set, else at home; the tag always keeps home, so the symbol stays
        /// tied to the position the layout gave it.
        /// </summary>
        public Sheets.SheetSymbol SymbolAt(Point3d home, int number, string channel)
        {
            Guard.ThrowIf.Argument.IsNull(channel, nameof(channel));

            var center = MovedTo ?? home;
            var picture = _shape.PictureAt(center, Outline, _text.Main.Height);
            if (MovedTo is not null)
            {
                // A moved action has one line, so the break hangs below the outline at x offset 0
                // and carries the caller's signal number.
                var anchor = new Point3d(center.X, center.Y - Outline.ReachAt(0), 0);
                picture = picture.With(LineBreak.Of(anchor, center.Y - Outline.HalfHeight, number, _text.Signals.Height));
            }

            // An action tag carries an empty number dictionary; only device tags map signal keys
            // to numbers.
            var tag = new Sheets.SymbolTag(_key.Text, home, ConstantDictionary.Create<string, int>());
            return new Sheets.SheetSymbol(tag, center, picture, null) { Channel = channel };
        }
    }

    /// <summary>
    /// A device and its signals' actions, as precalculated for the automation scheme.
    /// </summary>
    internal sealed class PlacedDevice
    {
        const double SignalPitch = 6;
        const double ActionPitch = 12;
        const double StackGap = 4;
        const double SymbolGap = 2;
        const double LineGap = 1;

        readonly SymbolShape _shape;
        /// <summary>
        /// Outer index is the signal line, matching Device.Signals and Numbers; inner arrays keep
        /// the signal's action order.
        /// </summary>
        readonly System.Collections.Immutable.ImmutableArray<System.Collections.Immutable.ImmutableArray<PlacedAction>> _actions;
        readonly double _pitch;
        readonly AutomationSchemeText _text;

        PlacedDevice(
            SchemeDevice device,
            System.Collections.Immutable.ImmutableArray<int> numbers,
            DrawnScheme drawn,
            AutomationSchemeText text)
        {
            Device = device;
            Numbers = numbers;
            MovedTo = drawn.MovedToOf(device.Key);
            _text = text;
            _actions = device.Signals
                .Select(signal => signal.Actions
                    .Select(action => PlacedAction.Of(new SchemeActionKey(device.Key, signal.Key, action.Id), action, drawn, text))
                    .ToImmutableArray())
                .ToImmutableArray();
            // The pitch must be known before Outline and HalfWidth, since both use it, the latter
            // through OffsetOf.
            _pitch = PitchOf(_actions);
            _shape = SymbolShape.OfDevice(device.Position, device.InCabinet);
            Outline = _shape.OutlineOf(device.Signals.Length, _pitch, text.Main);
            // For each line with actions, the line offset plus its widest action: offsets ±6 and
            // action half widths 5 and 3 give 11 and 9, and HalfWidth is the larger of 11 and the
            // device outline's half width.
            HalfWidth = Enumerable.Range(0, _actions.Length)
                .Where(line => !_actions[line].IsEmpty)
                .Select(line => Math.Abs(OffsetOf(line)) + _actions[line].Max(action => action.Outline.HalfWidth))
                .Append(Outline.HalfWidth).Max();
        }

        public SchemeDevice Device { get; }

        public System.Collections.Immutable.ImmutableArray<int> Numbers { get; }

        public IDeviceOutline Outline { get; }

        public Point3d? MovedTo { get; }

        /// <summary>
        /// The furthest any of the device's symbols reaches aside from its lines.
        /// </summary>
        public double HalfWidth { get; }

        public static PlacedDevice Of(
            SchemeDevice device,
            System.Collections.Immutable.ImmutableArray<int> numbers,
            DrawnScheme drawn,
            AutomationSchemeText text)
        {
            Guard.ThrowIf.Argument.IsNull(device, nameof(device));
            Guard.ThrowIf.Argument.IsNull(drawn, nameof(drawn));

            return new PlacedDevice(device, numbers, drawn, text);
        }

        /// <summary>
        /// Centres the lines on the device: three signals at pitch 12 give -12, 0 and 12; two give
        /// -6 and 6.
        /// </summary>
        public double OffsetOf(int line)
        {
            return (line - (Device.Signals.Length - 1) / 2.0) * _pitch;
        }

        public bool StandsIn(SignalActionPlace place)
        {
            var devicePlace = Device.InCabinet ? SignalActionPlace.Cabinet : SignalActionPlace.Field;
            return place == devicePlace;
        }

        /// <summary>
        /// The height of the column standing in <paramref name="place"/>: the device symbol, where it stands there, and the stacks of actions.
        /// </summary>
        public double HeightIn(SignalActionPlace place)
        {
            // The device symbol counts only when it is not moved and stands in this place; the
            // stack gap is added only when both the symbol and some action stack are present. With
            // no signals, beside falls back to 0.
            var stack = MovedTo is not null || !StandsIn(place) ? 0 : Outline.HalfHeight * 2;
            var beside = Enumerable.Range(0, _actions.Length)
                .Select(line => StackOf(line, place))
                .DefaultIfEmpty(0).Max();
            return stack + (stack > 0 && beside > 0 ? StackGap : 0) + beside;
        }

        /// <summary>
        /// The actions of signal <paramref name="line"/> standing in <paramref name="place"/> with the ordinate of each one.
        /// </summary>
        public System.Collections.Immutable.ImmutableArray<(PlacedAction Action, double Y)> ActionsIn(
            int line, SignalActionPlace place, double top)
        {
            // Starts below the device symbol and its gap when the symbol is drawn here. Trace: top
            // 0, device half height 5, actions of half heights 3 and 2 give bottom -14, Y -17,
            // then bottom -24 and Y -26.
            var bottom = MovedTo is null && StandsIn(place) ? top - Outline.HalfHeight * 2 - StackGap : top;
            var actions = System.Collections.Immutable.ImmutableArray.CreateBuilder<(PlacedAction, double)>();
            foreach (var action in _actions[line].Where(action => action.Action.Place == place))
            {
                actions.Add((action, bottom - action.Outline.HalfHeight));
                bottom -= action.Outline.HalfHeight * 2 + StackGap;
            }
            return actions.ToImmutable();
        }

        public Sheets.SheetSymbol SymbolAt(Point3d home)
        {
            var center = MovedTo ?? home;
            return new Sheets.SheetSymbol(
                new Sheets.SymbolTag(Device.Key.Text, home, NumbersByKey()),
                center,
                _shape.PictureAt(center, Outline, _text.Main.Height),
                Device.SignType);
        }

        /// <summary>
        /// Only a moved device gets breaks; each line's break is anchored where the outline's lower
        /// edge lies at that line's x offset.
        /// </summary>
        public Sheets.SheetPicture? BreakOf(int line)
        {
            if (MovedTo is not { } center)
            {
                return null;
            }

            var offset = OffsetOf(line);
            var anchor = new Point3d(center.X + offset, center.Y - Outline.ReachAt(offset), 0);
            return LineBreak.Of(anchor, center.Y - Outline.HalfHeight, Numbers[line], _text.Signals.Height);
        }

        Prisarix.Collections.WriteProtected.Constant.Dictionary.ConstantDictionary<string, int> NumbersByKey()
        {
            var numbers = ConstantDictionary.CreateBuilder<string, int>(0);
            for (var line = 0; line < Device.Signals.Length; line++)
            {
                // TryAdd keeps the first number when two signals share a key text.
                numbers.TryAdd(Device.Signals[line].Key.Text, Numbers[line]);
            }
            return numbers.MoveToConstant();
        }

        /// <summary>
        /// Starts from 12 when at least two lines carry actions, else 6, then widens so each pair
        /// of neighbouring actions fits: widths [8,7] need 8+7+2 = 17, which beats 12. The gap is 2
        /// between two lines with actions and 1 otherwise.
        /// </summary>
        static double PitchOf(System.Collections.Immutable.ImmutableArray<System.Collections.Immutable.ImmutableArray<PlacedAction>> actions)
        {
            var widths = actions
                .Select(line => line.IsEmpty ? 0 : line.Max(action => action.Outline.HalfWidth))
                .ToImmutableArray();

            var pitch = widths.Count(width => width > 0) >= 2 ? ActionPitch : SignalPitch;
            for (var line = 1; line < widths.Length; line++)
            {
                var gap = widths[line - 1] > 0 && widths[line] > 0 ? SymbolGap : LineGap;
                pitch = Math.Max(pitch, widths[line - 1] + widths[line] + gap);
            }

            return pitch;
        }

        double StackOf(int line, SignalActionPlace place)
        {
            var stack = _actions[line].Where(action => action.Action.Place == place).ToList();
            // Heights of the actions in this place plus one gap between each pair: half heights 3
            // and 2 give 6+4+4 = 14; none gives 0.
            return stack.Sum(action => action.Outline.HalfHeight * 2) + StackGap * Math.Max(stack.Count - 1, 0);
        }
    }

    public readonly record struct PlacedSignal(int Number, double X, double Top, double Bottom);

    /// <summary>
    /// Orders position locations the way numbers are written: "РБ10" stands after "РБ9".
    /// </summary>
    public sealed class PositionOrder : System.Collections.Generic.IComparer<string>
    {
        public static PositionOrder Instance { get; } = new PositionOrder();

        private PositionOrder()
        {
        }

        /// <summary>
        /// Nulls sort first. Digit runs are compared by value and other characters one by one,
        /// ignoring case, so "a2" sorts before "A10".
        /// </summary>
        public int Compare(string x, string y)
        {
            if (x is null || y is null)
            {
                return x is null ? y is null ? 0 : -1 : 1;
            }

            int xi = 0;
            int yi = 0;
            while (xi < x.Length && yi < y.Length)
            {
                int comparison;
                if (char.IsDigit(x[xi]) && char.IsDigit(y[yi]))
                {
                    var xEnd = DigitsEnd(x, xi);
                    var yEnd = DigitsEnd(y, yi);
                    comparison = CompareNumbers(x[xi..xEnd], y[yi..yEnd]);
                    xi = xEnd;
                    yi = yEnd;
                }
                else
                {
                    // Upper-casing both sides makes letters compare without regard to case; the
                    // comparison is by character code.
                    comparison = char.ToUpperInvariant(x[xi]).CompareTo(char.ToUpperInvariant(y[yi]));
                    xi++;
                    yi++;
                }

                if (comparison != 0)
                {
                    return comparison;
                }
            }
            // When one string runs out with all parts equal, the one with more left sorts later,
            // so "Р1" comes before "Р1А".
            return (x.Length - xi).CompareTo(y.Length - yi);
        }

        private static int DigitsEnd(string text, int start)
        {
            var index = start;
            while (index < text.Length && char.IsDigit(text[index]))
            {
                index++;
            }
            return index;
        }

        private static int CompareNumbers(string x, string y)
        {
            // Compares digit runs of any length without parsing: after leading zeros are trimmed,
            // the longer run is larger and runs of equal length compare ordinally. "007" and "7"
            // are equal, so "A007" and "A7" compare as 0.
            var xTrimmed = x.TrimStart('0');
            var yTrimmed = y.TrimStart('0');
            return xTrimmed.Length == yTrimmed.Length
                ? string.CompareOrdinal(xTrimmed, yTrimmed)
                : xTrimmed.Length.CompareTo(yTrimmed.Length);
        }
    }
}
