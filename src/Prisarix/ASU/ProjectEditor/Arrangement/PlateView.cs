using System;
using System.Collections.Immutable;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using Prisarix.ASU.Arrangement;
using Prisarix.ASU.ProjectEditor.Shell;

namespace Prisarix.ASU.ProjectEditor.Arrangement
{
    /// <summary>
    /// Shows the wall or the floor of a cabinet with the parts on it, and lets them be picked,
    /// dragged, nudged with the arrow keys and dropped onto it.
    /// </summary>
    /// <threadsafety static="true" instance="false" />
    public sealed class PlateView : FrameworkElement
    {
        #region Members

        /// <summary>
        /// The format a drag carries, the key of the dragged device.
        /// </summary>
        public const string DeviceFormat = "Prisarix.ASU.ArrangedKey";

        /// <summary>
        /// The gap between the drawing and the view, kept clear for the zooming knobs.
        /// </summary>
        private const double ViewMargin = 16.0;

        /// <summary>
        /// The distance the mouse has to move before a press is a drag rather than a click.
        /// </summary>
        private const double DragThreshold = 3.0;

        /// <summary>
        /// The factor one notch of the wheel changes the zoom by.
        /// </summary>
        private const double WheelStep = 1.1;

        /// <summary>
        /// The size of one notch of the wheel, in WPF's own units.
        /// </summary>
        private const double WheelNotch = 120.0;

        /// <summary>
        /// Where the holes sit, in from each corner of the plate.
        /// </summary>
        private const double HoleOffset = 15.0;

        /// <summary>
        /// The radius of a hole, as drawn.
        /// </summary>
        private const double HoleRadius = 3.5;

        /// <summary>
        /// The hole is skipped when it would be drawn smaller than this.
        /// </summary>
        private const double SmallestHole = 1.5;

        /// <summary>
        /// The distance, in millimeters, the arrow keys move a dragged part or a dropped device.
        /// </summary>
        private const double Step = 1.0;

        /// <summary>
        /// The distance the arrow keys move with the Shift key held, in millimeters.
        /// </summary>
        private const double ShiftStep = 10.0;

        /// <summary>
        /// The gap that snaps a landing to a rail or the floor when Ctrl is not held, in pixels.
        /// </summary>
        private const double SnapReach = 8.0;

        /// <summary>
        /// The least distance, in pixels, the grid lines are drawn apart; closer together they are
        /// drawn not at all.
        /// </summary>
        private const double GridSpacing = 8.0;

        /// <summary>
        /// The least distance, in pixels, the labels are drawn apart.
        /// </summary>
        private const double LabelSpacing = 50.0;

        /// <summary>
        /// The look of each kind of part, shared by every view.
        /// </summary>
        /// <seealso cref="PartLook"/>
        private static readonly Prisarix.Collections.WriteProtected.Constant.Dictionary.ConstantDictionary<PartLook, PartPainter> Painters =
            Prisarix.Collections.WriteProtected.Constant.Dictionary.ConstantDictionary.Create<PartLook, PartPainter>(
                (PartLook.Device, new DevicePainter()),
                (PartLook.Rail, new RailPainter()),
                (PartLook.Duct, new DuctPainter()));

        #region Properties

        /// <summary>
        /// The <see cref="Plate"/> property.
        /// </summary>
        /// <seealso cref="Plate"/>
        public static readonly DependencyProperty PlateProperty = DependencyProperty.Register(
            nameof(Plate),
            typeof(PlateSize),
            typeof(PlateView),
            new FrameworkPropertyMetadata(ArrangementRules.DefaultPlate,
                FrameworkPropertyMetadataOptions.AffectsRender,
                OnPlateChanged));

        /// <summary>
        /// The <see cref="Parts"/> property.
        /// </summary>
        /// <seealso cref="Parts"/>
        public static readonly DependencyProperty PartsProperty = DependencyProperty.Register(
            nameof(Parts),
            typeof(ImmutableArray<ArrangedPartView>),
            typeof(PlateView),
            new FrameworkPropertyMetadata(ImmutableArray<ArrangedPartView>.Empty,
                FrameworkPropertyMetadataOptions.AffectsRender));

        /// <summary>
        /// The <see cref="SelectedPart"/> property.
        /// </summary>
        /// <seealso cref="SelectedPart"/>
        public static readonly DependencyProperty SelectedPartProperty = DependencyProperty.Register(
            nameof(SelectedPart),
            typeof(ArrangedPartView),
            typeof(PlateView),
            new FrameworkPropertyMetadata(null,
                FrameworkPropertyMetadataOptions.AffectsRender));

        /// <summary>
        /// The <see cref="Surface"/> property.
        /// </summary>
        /// <seealso cref="Surface"/>
        public static readonly DependencyProperty SurfaceProperty = DependencyProperty.Register(
            nameof(Surface),
            typeof(ArrangedSurface),
            typeof(PlateView),
            new FrameworkPropertyMetadata(null,
                FrameworkPropertyMetadataOptions.AffectsRender,
                OnSurfaceChanged));

        /// <summary>
        /// The <see cref="Arrangement"/> property, looked devices up by.
        /// </summary>
        /// <seealso cref="Arrangement"/>
        public static readonly DependencyProperty ArrangementProperty = DependencyProperty.Register(
            nameof(Arrangement),
            typeof(CabinetArrangement),
            typeof(PlateView));

        /// <summary>
        /// The <see cref="PickCommand"/> property.
        /// </summary>
        /// <seealso cref="PickCommand"/>
        public static readonly DependencyProperty PickCommandProperty = DependencyProperty.Register(
            nameof(PickCommand),
            typeof(ICommand),
            typeof(PlateView));

        /// <summary>
        /// The <see cref="MoveCommand"/> property.
        /// </summary>
        /// <seealso cref="MoveCommand"/>
        public static readonly DependencyProperty MoveCommandProperty = DependencyProperty.Register(
            nameof(MoveCommand),
            typeof(ICommand),
            typeof(PlateView));

        /// <summary>
        /// The <see cref="DropCommand"/> property.
        /// </summary>
        /// <seealso cref="DropCommand"/>
        public static readonly DependencyProperty DropCommandProperty = DependencyProperty.Register(
            nameof(DropCommand),
            typeof(ICommand),
            typeof(PlateView));

        /// <summary>
        /// The <see cref="NudgeCommand"/> property.
        /// </summary>
        /// <seealso cref="NudgeCommand"/>
        public static readonly DependencyProperty NudgeCommandProperty = DependencyProperty.Register(
            nameof(NudgeCommand),
            typeof(ICommand),
            typeof(PlateView));

        #endregion

        #region Fields

        /// <summary>
        /// How the plate is laid on the view, chosen by the user and kept through redraws.
        /// </summary>
        private PlateTransform? _view;

        /// <summary>
        /// The button that is panning the view, where it was last panned from and whether it has
        /// panned yet.
        /// </summary>
        private (MouseButton Button, Point At, bool Panned)? _grab;

        /// <summary>
        /// The part the mouse went down on, while it is still down; null over the background.
        /// </summary>
        private ArrangedPartView? _pressed;

        /// <summary>
        /// Where the part the mouse went down on is drawn, in view coordinates; <see cref="Rect.Empty"/>
        /// over the background.
        /// </summary>
        private Rect _pressedBounds;

        /// <summary>
        /// Where the mouse went down, in view coordinates.
        /// </summary>
        private Point _pressedAt;

        /// <summary>
        /// Where the mouse is dragging the part to, in view coordinates.
        /// </summary>
        private Point? _draggedTo;

        /// <summary>
        /// The device a dragged-over view is holding it with, in view coordinates, and whether
        /// Ctrl was down then; null while a drag carries something else over this view.
        /// </summary>
        private (ArrangedKey Key, Point At, bool Free)? _dropping;

        #endregion
        #endregion

        /// <summary>
        /// Initializes new instance of <see cref="PlateView"/> class.
        /// </summary>
        public PlateView()
        {
            // Focusable lets the arrow keys and Ctrl reach this view; without it OnKeyDown and
            // OnKeyUp would never run for it.
            Focusable = true;
            // AllowDrop is needed for OnDragOver and OnDrop to be raised at all when a device is
            // dragged over the plate.
            AllowDrop = true;
            // Clipped, a zoomed-in plate and its parts are not drawn over the neighbouring
            // controls.
            ClipToBounds = true;
            SnapsToDevicePixels = true;
            // No focus rectangle is drawn, since a press focuses the view and the dashed outline
            // would cover the plate's edge.
            FocusVisualStyle = null;
        }

        #region Properties

        /// <summary>
        /// The size of the plate, what it fits on.
        /// </summary>
        /// <value>
        /// The size of the plate, what it fits on.
        /// </value>
        /// <seealso cref="PlateProperty"/>
        public PlateSize Plate
        {
            get => (PlateSize)GetValue(PlateProperty);
            set => SetValue(PlateProperty, value);
        }

        /// <summary>
        /// The parts, what is drawn and what is asked about.
        /// </summary>
        /// <value>
        /// The parts, what is drawn and what is asked about.
        /// </value>
        /// <seealso cref="PartsProperty"/>
        public ImmutableArray<ArrangedPartView> Parts
        {
            get => (ImmutableArray<ArrangedPartView>)GetValue(PartsProperty);
            set => SetValue(PartsProperty, value);
        }

        /// <summary>
        /// The selected part.
        /// </summary>
        /// <value>
        /// The selected part; none when nothing is selected.
        /// </value>
        /// <seealso cref="SelectedPartProperty"/>
        public ArrangedPartView? SelectedPart
        {
            get => (ArrangedPartView?)GetValue(SelectedPartProperty);
            set => SetValue(SelectedPartProperty, value);
        }

        /// <summary>
        /// The face, shown as flat as it is mounted, or the floor.
        /// </summary>
        /// <value>
        /// The face, shown as flat as it is mounted, or the floor.
        /// </value>
        /// <seealso cref="SurfaceProperty"/>
        public ArrangedSurface? Surface
        {
            get => (ArrangedSurface?)GetValue(SurfaceProperty);
            set => SetValue(SurfaceProperty, value);
        }

        /// <summary>
        /// The arrangement the parts and the dragged-over devices are looked up in.
        /// </summary>
        /// <value>
        /// The arrangement the parts and the dragged-over devices are looked up in.
        /// </value>
        /// <seealso cref="ArrangementProperty"/>
        public CabinetArrangement? Arrangement
        {
            get => (CabinetArrangement?)GetValue(ArrangementProperty);
            set => SetValue(ArrangementProperty, value);
        }

        /// <summary>
        /// What runs a pick, with the part the mouse went down on, or none.
        /// </summary>
        /// <value>
        /// Takes the part the mouse went down on; none when it missed them all.
        /// </value>
        /// <seealso cref="PickCommandProperty"/>
        public ICommand PickCommand
        {
            get => (ICommand)GetValue(PickCommandProperty);
            set => SetValue(PickCommandProperty, value);
        }

        /// <summary>
        /// What runs a drag, a part out of where it stood and where it was let go.
        /// </summary>
        /// <value>
        /// Takes a <see cref="PartMove"/>.
        /// </value>
        /// <seealso cref="MoveCommandProperty"/>
        public ICommand MoveCommand
        {
            get => (ICommand)GetValue(MoveCommandProperty);
            set => SetValue(MoveCommandProperty, value);
        }

        /// <summary>
        /// What runs a device dropped onto the plate.
        /// </summary>
        /// <value>
        /// Takes a <see cref="DeviceDrop"/>.
        /// </value>
        /// <seealso cref="DropCommandProperty"/>
        public ICommand DropCommand
        {
            get => (ICommand)GetValue(DropCommandProperty);
            set => SetValue(DropCommandProperty, value);
        }

        /// <summary>
        /// What runs on an arrow key, the picked or the dropped part shifted by it.
        /// </summary>
        /// <value>Takes a <see cref="PlateShift"/>.</value>
        /// <seealso cref="NudgeCommandProperty"/>
        public ICommand NudgeCommand
        {
            get => (ICommand)GetValue(NudgeCommandProperty);
            set => SetValue(NudgeCommandProperty, value);
        }

        /// <summary>
        /// Where the<see cref="Plate"/> falls on the view, as the user has it.
        /// </summary>
        /// <value>
        /// Where the<see cref="Plate"/> falls on the view, as the user has it.
        /// </value>
        private PlateTransform Transform => _view ?? new PlateTransform(Plate, RenderSize, new Thickness(36, ViewMargin, ViewMargin, 36));

        #endregion

        #region Methods

        /// <summary>
        /// Takes the plate back to the whole of it, as first shown.
        /// </summary>
        public void ResetZoom()
        {
            _view = null;
            InvalidateVisual();
        }

        /// <inheritdoc />
        protected override void OnMouseDown(MouseButtonEventArgs e)
        {
            if (e == null)
                throw new ArgumentNullException(nameof(e));

            // Only the middle button starts a pan here, and only while no part is pressed and no
            // pan is running, so a second button cannot replace a grab that is already underway.
            if (e.ChangedButton != MouseButton.Middle || _pressed != null || _grab != null)
                return;

            Grab(MouseButton.Middle, e.GetPosition(this));

            e.Handled = true;
        }

        /// <inheritdoc />
        protected override void OnMouseUp(MouseButtonEventArgs e)
        {
            if (e == null)
                throw new ArgumentNullException(nameof(e));

            // A pan ends only when the button that started it comes up, so releasing the other
            // button mid-pan keeps it going.
            if (_grab is { Button: var button } && e.ChangedButton == button)
                EndDrag();
        }

        /// <inheritdoc />
        protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            if (e == null)
                throw new ArgumentNullException(nameof(e));

            // Keyboard-first: a press on the view asks for the keys to arrange the
            // cabinet by, instead of waiting to be clicked into first.
            Focus();

            var at = e.GetPosition(this);

            e.Handled = true;

            // A press on the rulers or during a pan picks nothing and starts no drag.
            if (_grab != null || PlateRulers.Contain(RenderSize, at))
                return;

            var part = PartAt(at);

            // A double click over what stands nowhere fits the whole plate again,
            // whatever it has been zoomed to.
            if (part == null && e.ClickCount == 2)
            {
                ResetZoom();

                return;
            }

            // The press is recorded before the pick runs, so the drag is measured from where the
            // part was drawn at the moment of the press.
            _pressed = part;
            _pressedAt = at;
            // An empty rectangle marks a press over the background; Landing only reads it together
            // with a pressed part.
            _pressedBounds = part == null ? Rect.Empty : BoundsOf(Transform, part.Bounds);

            // The pick is run for a miss as well, with no part, which lets whoever is bound clear
            // the selection.
            Run(PickCommand, part);

            // A press over the background is a press on the view itself, waiting for
            // a drag to turn it into a pan.
            if (part != null)
                CaptureMouse();
            else
                Grab(MouseButton.Left, at);
        }

        /// <inheritdoc />
        protected override void OnMouseMove(MouseEventArgs e)
        {
            if (e == null)
                throw new ArgumentNullException(nameof(e));

            // A pan takes every move while it lasts, so a part drag and a pan never run together.
            if (_grab is { } grab)
            {
                Pan(grab, e.GetPosition(this));

                return;
            }

            if (_pressed == null || e.LeftButton != MouseButtonState.Pressed)
                return;

            var at = e.GetPosition(this);

            // Until the mouse has travelled DragThreshold pixels the press stays a click; once
            // _draggedTo is set, every later move counts, even back inside the threshold.
            if (_draggedTo == null && (at - _pressedAt).Length < DragThreshold)
                return;

            _draggedTo = at;

            InvalidateVisual();
        }

        /// <inheritdoc />
        protected override void OnMouseLeftButtonUp(MouseButtonEventArgs e)
        {
            // No null check on e here, since e is never read.
            var dragged = _pressed;

            if (dragged == null)
                return;

            // Where the drag ends decides nothing — whether the part fits there does
            // and that is asked, not decided here.
            if (Landing() is { Fits: true } landing)
                Run(MoveCommand, new PartMove(dragged, landing.Bounds.Left, landing.Bounds.Bottom));

            // EndDrag runs whether the move was refused or not, so a refused drag leaves the part
            // where it stood.
            EndDrag();
        }

        /// <inheritdoc />
        protected override void OnLostMouseCapture(MouseEventArgs e)
        {
            if (e == null)
                throw new ArgumentNullException(nameof(e));

            base.OnLostMouseCapture(e);

            // Losing capture, for example to another window, ends a drag or pan without moving
            // anything.
            EndDrag();
        }

        /// <inheritdoc />
        protected override void OnMouseWheel(MouseWheelEventArgs e)
        {
            if (e == null)
                throw new ArgumentNullException(nameof(e));

            // Up is in, holding the point under the mouse still.
            _view = Transform.Zoomed(Math.Pow(WheelStep, e.Delta / WheelNotch), e.GetPosition(this));

            InvalidateVisual();

            e.Handled = true;
        }

        /// <inheritdoc />
        protected override void OnKeyDown(KeyEventArgs e)
        {
            if (e == null)
                throw new ArgumentNullException(nameof(e));

            // Ctrl is how a drag opts out of snapping, so a drag is redrawn when it
            // goes down or up, not only when the mouse moves.
            if (e.Key is Key.LeftCtrl or Key.RightCtrl)
            {
                InvalidateWhileDragged();

                return;
            }

            // Shift makes one press move ShiftStep, 10 mm, instead of Step, 1 mm.
            var offset = Keyboard.Modifiers.HasFlag(ModifierKeys.Shift) ? ShiftStep : Step;

            var shift = e.Key switch
            {
                Key.Left => new PlateShift(-offset, 0),
                Key.Right => new PlateShift(offset, 0),
                Key.Up => new PlateShift(0, offset),
                Key.Down => new PlateShift(0, -offset),
                _ => (PlateShift?)null
            };

            if (shift is not { } moved)
                return;

            Run(NudgeCommand, moved);

            e.Handled = true;
        }

        /// <inheritdoc />
        protected override void OnKeyUp(KeyEventArgs e)
        {
            if (e == null)
                throw new ArgumentNullException(nameof(e));

            if (e.Key is Key.LeftCtrl or Key.RightCtrl)
                InvalidateWhileDragged();
        }

        /// <inheritdoc />
        protected override void OnDragOver(DragEventArgs e)
        {
            if (e == null)
                throw new ArgumentNullException(nameof(e));

            if (e.Data.GetData(DeviceFormat) is ArrangedKey key)
            {
                // The Ctrl state is read from the drag's own key states, because during a drag the
                // view does not receive keyboard events.
                _dropping = (key, e.GetPosition(this), e.KeyStates.HasFlag(DragDropKeyStates.ControlKey));

                e.Effects = DragDropEffects.Move;
            }
            else
            {
                // Anything that is not a device key is refused, and any earlier device preview is
                // cleared so it is not drawn.
                _dropping = null;

                e.Effects = DragDropEffects.None;
            }

            InvalidateVisual();

            e.Handled = true;
        }

        /// <inheritdoc />
        protected override void OnDragLeave(DragEventArgs e)
        {
            if (e == null)
                throw new ArgumentNullException(nameof(e));

            base.OnDragLeave(e);

            EndDrop();
        }

        /// <inheritdoc />
        protected override void OnDrop(DragEventArgs e)
        {
            if (e == null)
                throw new ArgumentNullException(nameof(e));

            if (e.Data.GetData(DeviceFormat) is ArrangedKey key)
            {
                // The drop position is stored in _dropping first, so Landing works from the final
                // point rather than the last drag-over.
                _dropping = (key, e.GetPosition(this), e.KeyStates.HasFlag(DragDropKeyStates.ControlKey));

                // Where it lands is taken where it is shown to land — snapped against
                // a rail when one is reachable and Ctrl is not held against the snap —
                // so that what is landed and what is refused line up.
                var (left, bottom) = Landing() is { } landing
                    ? (landing.Bounds.Left + landing.Bounds.Width / 2, landing.Bounds.Bottom + landing.Bounds.Height / 2)
                    : Transform.ToPlate(e.GetPosition(this));

                // What lands somewhere it does not fit is not dropped at all.
                if (Landing() is not { } dropped || dropped.Fits)
                    Run(DropCommand, new DeviceDrop(key, left, bottom));
            }

            // The preview is cleared whether or not anything was dropped.
            EndDrop();

            e.Handled = true;
        }

        /// <summary>
        /// Redraws the view when the plate is changed under it, putting it back to the whole plate.
        /// </summary>
        /// <param name="view">The view instance.</param>
        /// <param name="e">Event args.</param>
        private static void OnPlateChanged(DependencyObject view, DependencyPropertyChangedEventArgs e) => ((PlateView)view)._view = null;

        /// <summary>
        /// Puts the view back to the whole plate only when a face is swapped for another; a surface
        /// changed on the same side keeps where the point of view was.
        /// </summary>
        private static void OnSurfaceChanged(DependencyObject view, DependencyPropertyChangedEventArgs e)
        {
            var before = (e.OldValue as ArrangedSurface)?.Side;
            var after = (e.NewValue as ArrangedSurface)?.Side;

            // Null on either side counts as a side of its own, so going from no surface to a
            // surface, or back, also resets the view.
            if (before != after)
                ((PlateView)view)._view = null;
        }

        /// <summary>
        /// Where a part rectangle falls, in view coordinates.
        /// </summary>
        /// <param name="transform">How the plate is laid out.</param>
        /// <param name="bounds">The part rectangle.</param>
        /// <returns>The part rectangle in view coordinates.</returns>
        private static Rect BoundsOf(PlateTransform transform, PlateRect bounds) => new(transform.ToView(bounds.Left, bounds.Top), transform.ToView(bounds.Right, bounds.Bottom));

        /// <summary>
        /// Runs a command that is bound, when it can be run.
        /// </summary>
        /// <param name="command">The command; may be none.</param>
        /// <param name="parameter">What it is run with.</param>
        private static void Run(ICommand? command, object? parameter) => GuardedAction.Run(() =>
        {
            // Anything a command throws is left to GuardedAction, so an input handler does not
            // fail because of it.
            if (command?.CanExecute(parameter) is true)
                command.Execute(parameter);
        });

        /// <summary>
        /// Draws the grid the parts are kept inside, when it is fine enough to be drawn.
        /// </summary>
        /// <param name="paint">The view being drawn.</param>
        /// <param name="transform">How the plate is laid out.</param>
        /// <param name="grid">The grid.</param>
        /// <param name="shown">The shown area.</param>
        private static void DrawGrid(PlatePaint paint, PlateTransform transform, PlateGrid grid, Rect shown)
        {
            // Lines that would come closer than GridSpacing pixels at this zoom are left out
            // altogether, rather than drawn as a smear.
            if (shown.IsEmpty || grid.Step * transform.Scale < GridSpacing)
                return;

            var minor = paint.Pen("PlateGridBrush", 1);
            var major = paint.Pen("PlateGridMajorBrush", 1);

            // The view's bottom-left is the plate's lowest and leftmost visible point, because the
            // y axis is flipped between the two.
            var (left, bottom) = transform.ToPlate(shown.BottomLeft);
            var (right, top) = transform.ToPlate(shown.TopRight);

            foreach (var (number, x) in grid.Lines(left, right))
            {
                // Crisp puts a one-pixel line on whole device pixels, so it is not drawn blurred
                // across two.
                var pixel = PlatePaint.Crisp(transform.ToView(x, 0).X);

                // Every LinesPerLabel-th line, counted from the grid's own numbering, is drawn
                // with the major pen.
                paint.Context.DrawLine(number % grid.LinesPerLabel == 0 ? major : minor,
                    new Point(pixel, shown.Top),
                    new Point(pixel, shown.Bottom));
            }

            foreach (var (number, y) in grid.Lines(bottom, top))
            {
                var pixel = PlatePaint.Crisp(transform.ToView(0, y).Y);

                paint.Context.DrawLine(number % grid.LinesPerLabel == 0 ? major : minor,
                    new Point(shown.Left, pixel),
                    new Point(shown.Right, pixel));
            }
        }

        /// <summary>
        /// Draws the lines a landing is snapped against, where they cross the field.
        /// </summary>
        /// <param name="paint">The view being drawn.</param>
        /// <param name="transform">How the plate is laid out.</param>
        /// <param name="landing">Where the part is to land.</param>
        /// <param name="field">The field the lines run across.</param>
        private static void DrawLines(PlatePaint paint, PlateTransform transform, PartLanding landing, Rect field)
        {
            var pen = paint.Pen("AccentBrush", 1);

            if (landing.LineX is { } x)
            {
                var at = transform.ToView(x, 0).X;

                // A snap line outside the field is not drawn, so it does not cut across the rulers
                // or the margins.
                if (at >= field.Left && at <= field.Right)
                    paint.Context.DrawLine(pen, new Point(PlatePaint.Crisp(at), field.Top), new Point(PlatePaint.Crisp(at), field.Bottom));
            }

            if (landing.LineY is { } y)
            {
                var at = transform.ToView(0, y).Y;

                if (at >= field.Top && at <= field.Bottom)
                    paint.Context.DrawLine(pen, new Point(field.Left, PlatePaint.Crisp(at)), new Point(field.Right, PlatePaint.Crisp(at)));
            }
        }

        /// <summary>
        /// Draws the screw holes the face is mounted through, one in from each corner of the plate.
        /// </summary>
        /// <param name="paint">The view being drawn.</param>
        /// <param name="plate">The plate.</param>
        private void DrawHoles(PlatePaint paint, Rect plate)
        {
            // HoleRadius and HoleOffset are plate millimeters scaled to pixels; once the radius
            // falls under SmallestHole, holes are no longer drawn.
            var radius = HoleRadius * paint.Scale;

            if (radius < SmallestHole)
                return;

            var offset = HoleOffset * paint.Scale;

            var pen = paint.Pen("PlateEdgeBrush", 1);

            foreach (var corner in new[]
                     {
                         new Point(plate.Left + offset, plate.Top + offset),
                         new Point(plate.Right - offset, plate.Top + offset),
                         new Point(plate.Left + offset, plate.Bottom - offset),
                         new Point(plate.Right - offset, plate.Bottom - offset)
                     })
            {
                // The fill is the canvas brush, so the hole reads as cut through the plate.
                paint.Context.DrawEllipse(BrushOf("CanvasBrush"),
                    pen,
                    corner,
                    radius,
                    radius);
            }
        }

        /// <summary>
        /// Where the part the user is dragging would land, or where the device a drag is holding
        /// over the view would land.
        /// </summary>
        /// <returns>The landing; none when nothing is being dragged.</returns>
        private PartLanding? Landing()
        {
            if (_pressed is { } part && _draggedTo is { } at)
            {
                // The part's drawn bottom-left is moved by how far the mouse has gone since the
                // press, so the point where it was grabbed stays under the cursor.
                var (left, bottom) = Transform.ToPlate(_pressedBounds.BottomLeft + (at - _pressedAt));

                // Ctrl is read live here, which is why OnKeyDown and OnKeyUp redraw a drag when
                // Ctrl changes.
                return Land(part.Part, left, bottom, Keyboard.Modifiers.HasFlag(ModifierKeys.Control));
            }

            // A device not found in Arrangement, or with no Arrangement set, gets no landing, so
            // it shows no preview.
            if (_dropping is { Key: var key, At: var point } dropping && Arrangement?.Find(key) is { } device)
            {
                var (left, bottom) = Transform.ToPlate(point);

                // The cursor holds the device at its center, so half its size is taken off to
                // reach its corner.
                return Land(device, left - device.Size.Width / 2, bottom - device.Size.Height / 2, dropping.Free);
            }

            return null;
        }

        /// <summary>
        /// Where a part would land with its corner at the given point, snapped by the surface when
        /// it is in reach; free with Ctrl held.
        /// </summary>
        /// <param name="part">The part.</param>
        /// <param name="left">The left, in plate coordinates.</param>
        /// <param name="bottom">The bottom, in plate coordinates.</param>
        /// <param name="free">Whether snapping is left out.</param>
        /// <returns>The landing.</returns>
        private PartLanding Land(ArrangedPart part, double left, double bottom, bool free)
        {
            // The reach, in millimeters, whatever the view is zoomed to.
            var reach = free ? 0 : SnapReach / Transform.Scale;

            // With no Surface, nothing snaps, nothing is refused, and no guide lines are drawn.
            return Surface?.Land(part, left, bottom, reach) ?? new PartLanding(new PlateRect(left, bottom, part.Bounds.Width, part.Bounds.Height), null, null, true);
        }

        /// <summary>
        /// The part at the place on the plate it is drawn in; the last drawn is the front of a
        /// stack, the one a press meets first.
        /// </summary>
        /// <param name="at">The point on the view, in view coordinates.</param>
        /// <returns>The part; none when the point meets nothing.</returns>
        private ArrangedPartView? PartAt(Point at)
        {
            // The transform is taken once, so every part is tested against the same layout.
            var transform = Transform;

            // Parts are searched back to front, so a press on overlapping parts hits the one drawn
            // on top.
            return Parts.Reverse().FirstOrDefault(part => BoundsOf(transform, part.Bounds).Contains(at));
        }

        /// <summary>
        /// Starts panning the view, from a given button that must still be down to keep going.
        /// </summary>
        /// <param name="button">The button.</param>
        /// <param name="at">Where the press was, in view coordinates.</param>
        private void Grab(MouseButton button, Point at)
        {
            // The grab starts with no travel; Pan sets Panned only once the mouse has moved past
            // DragThreshold.
            _grab = (button, at, false);

            // Capture keeps moves and the release coming in even when the mouse leaves the view.
            CaptureMouse();
        }

        /// <summary>
        /// Pans the view by what the mouse has moved, from where the panning began.
        /// </summary>
        /// <param name="grab">The button panning, the point it was panned to and whether it has panned yet.</param>
        /// <param name="at">Where the mouse is now, in view coordinates.</param>
        private void Pan((MouseButton Button, Point At, bool Panned) grab, Point at)
        {
            if (!grab.Panned)
            {
                // A press with no travel is still a press: the background under it is
                // what it was, nothing is offered as moved.
                if ((at - grab.At).Length < DragThreshold)
                    return;

                Cursor = Cursors.SizeAll;
            }

            // The pan is measured from the last point panned to, not from the press, so each move
            // adds only its own delta.
            _view = Transform.Panned(at - grab.At);

            // Panned, the press is past and what was under it is nothing any more.
            _grab = (grab.Button, at, true);

            InvalidateVisual();
        }

        /// <summary>
        /// Redraws for what a drag is showing, without moving anything.
        /// </summary>
        private void InvalidateWhileDragged()
        {
            if (_draggedTo != null)
                InvalidateVisual();
        }

        /// <summary>
        /// Lets the view have the mouse back, and the drag ends with whatever it had set.
        /// </summary>
        private void EndDrag()
        {
            // Whether a drag was drawn is read before it is cleared, so the redraw happens only
            // when a preview has to be removed.
            var dragging = _draggedTo != null;

            _pressed = null;
            _draggedTo = null;

            _grab = null;
            ClearValue(CursorProperty);

            // ReleaseMouseCapture raises LostMouseCapture, which calls EndDrag again; by then the
            // state is already cleared and the check on capture ends the loop.
            if (IsMouseCaptured)
                ReleaseMouseCapture();

            if (dragging)
                InvalidateVisual();
        }

        /// <summary>
        /// Forgets what a drag was holding over the view, drawing it as it now stands.
        /// </summary>
        private void EndDrop()
        {
            _dropping = null;

            InvalidateVisual();
        }

        /// <summary>
        /// The palette brush for a key, or plain gray when the palette does not have it.
        /// </summary>
        /// <param name="key">The key of the brush.</param>
        /// <returns>The brush.</returns>
        private Brush BrushOf(string key) => TryFindResource(key) as Brush ?? Brushes.Gray;

        #endregion
    }
}
