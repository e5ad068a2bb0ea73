using System;
using System.Windows;
using System.Windows.Input;
using Prisarix.ASU.ProjectEditor.Shell;
using Prisarix.Graphic.Interfaces;

namespace Prisarix.ASU.ProjectEditor.Arrangement;

/// <summary>
/// Turns mouse input on a scene surface into moves on its camera: the first button orbits, the middle
/// button pans, Shift with the middle button orbits, and the wheel zooms; a double click on the middle
/// button returns the view to the front, and a click with the first button is reported.
/// </summary>
public sealed class SceneNavigation : IDisposable
{
    /// <summary>The camera whose view changes.</summary>
    private readonly ISceneCamera _camera;

    /// <summary>Gives the graphic view the scene shows.</summary>
    private readonly Func<IGraphicView?> _scene;

    /// <summary>Performed on the next mouse move; <see langword="null"/> out of a drag.</summary>
    private Func<SceneView, Vector, SceneView>? _drag;

    /// <summary>The button the drag is held down with.</summary>
    private MouseButton _button;

    /// <summary>Where the pointer was last seen.</summary>
    private Point _last;

    /// <summary>Whether the pointer has gone far enough to count as a drag.</summary>
    private bool _moved;

    /// <summary>Whether the click that held the drag was taken by the scene's own tools.</summary>
    private bool _viewersClick;

    /// <summary>
    /// Listens to the mouse on the camera's surface.
    /// </summary>
    public SceneNavigation(ISceneCamera camera, Func<IGraphicView?> scene)
    {
        Guard.ThrowIf.Argument.IsNull(camera);
        Guard.ThrowIf.Argument.IsNull(scene);

        _camera = camera;
        _scene = scene;

        var surface = camera.Surface;
        surface.PreviewMouseDown += OnMouseDown;
        surface.PreviewMouseMove += OnMouseMove;
        surface.PreviewMouseUp += OnMouseUp;
        surface.PreviewMouseWheel += OnMouseWheel;
        if (!surface.IsLoaded)
        {
            surface.Loaded += OnShownFirst;
        }
    }

    /// <summary>A click with <see cref="MouseButton.Left"/> has been let go without moving far.</summary>
    public event Action<SceneRay>? Clicked;

    /// <summary>Shows the scene's model from the front.</summary>
    public void ShowFront()
    {
        if (SceneView.Front(_scene(), _camera.FieldOfView, ViewSize) is { } view)
        {
            _camera.View = view;
        }
    }

    /// <summary>
    /// Starts a drag where a button has been pressed; the return is <see langword="true"/> when this
    /// control has taken the press.
    /// </summary>
    public bool Press(MouseButton button, ModifierKeys modifiers, int clicks, Point at)
    {
        // The first button of a drag keeps it; a later one is swallowed so it cannot start a
        // second drag.
        if (_drag is not null)
        {
            // A second button joins a drag that is already under way.
            return true;
        }

        if (button == MouseButton.Left)
        {
            // The press is left to the surface as well, so the scene's own tools still see it.
            Begin(button, at, Orbit, false);
            // Decided at the press, because the release no longer knows where the scene's tools
            // were hit.
            _viewersClick = _camera.TakesClickAt(at);
            // Not handled, so the scene's own tools still see the press.
            return false;
        }

        if (button != MouseButton.Middle)
        {
            return false;
        }

        // A second middle click returns to the front and starts no drag.
        if (clicks > 1)
        {
            ShowFront();
            return true;
        }

        // Middle-button drags start as moved, so they follow the pointer at once and never count
        // as a click.
        Begin(button, at, (modifiers & ModifierKeys.Shift) is 0 ? Pan : Orbit, true);
        return true;
    }

    /// <summary>
    /// Moves the drag to a new pointer position; the return is <see langword="true"/> within a drag.
    /// </summary>
    public bool Move(Point to)
    {
        if (_drag is not { } drag)
        {
            return false;
        }

        // Below the system drag distance the press still counts as a click and the view stays put;
        // once passed, small steps move it.
        if (!_moved
            && Math.Abs(to.X - _last.X) < SystemParameters.MinimumHorizontalDragDistance
            && Math.Abs(to.Y - _last.Y) < SystemParameters.MinimumVerticalDragDistance)
        {
            return true;
        }

        _moved = true;
        // Only the step since the last seen position is applied, so each move is relative.
        _camera.View = drag(_camera.View, to - _last);
        _last = to;

        return true;
    }

    /// <summary>
    /// Ends the drag a held button began with; the return is <see langword="true"/> when this
    /// control has taken the release.
    /// </summary>
    public bool Release(MouseButton button)
    {
        if (_drag is null || button != _button)
        {
            return false;
        }

        // Read before ending, which clears the drag.
        var moved = _moved;
        End();

        // A press and a release in one place with the first button is a click, unless the
        // surface's own tools took it.
        if (!moved && button == MouseButton.Left && !_viewersClick)
        {
            // The ray goes through where the pointer was last seen, which for an unmoved click is
            // the press point.
            Clicked?.Invoke(_camera.View.RayUnder(_last, ViewSize, _camera.FieldOfView));
        }

        // A bare click is not handled, so it reaches the surface too.
        return moved;
    }

    /// <summary>
    /// Zooms by a turn of the wheel, in notches, about the pointer position.
    /// </summary>
    public void Wheel(int delta, Point at) =>
        _camera.View = _camera.View.Zoom(delta / 120.0, at, ViewSize, _camera.FieldOfView);

    /// <inheritdoc/>
    public void Dispose()
    {
        // Releases any capture held before the handlers are removed.
        End();

        var surface = _camera.Surface;
        surface.PreviewMouseDown -= OnMouseDown;
        surface.PreviewMouseMove -= OnMouseMove;
        surface.PreviewMouseUp -= OnMouseUp;
        surface.PreviewMouseWheel -= OnMouseWheel;
        surface.Loaded -= OnShownFirst;
    }

    /// <summary>The shown size of the surface.</summary>
    private Size ViewSize => new(_camera.Surface.ActualWidth, _camera.Surface.ActualHeight);

    /// <summary>A drag that turns the view about the point aimed at.</summary>
    private static SceneView Orbit(SceneView view, Vector drag) => view.Orbit(drag);

    /// <summary>A drag that moves the point aimed at across the screen at the same depth.</summary>
    private SceneView Pan(SceneView view, Vector drag) => view.Pan(drag, _camera.Surface.ActualHeight, _camera.FieldOfView);

    /// <summary>Starts the drag, and captures the pointer.</summary>
    private void Begin(MouseButton button, Point at, Func<SceneView, Vector, SceneView> drag, bool moved)
    {
        _drag = drag;
        _button = button;
        _last = at;
        _moved = moved;
        // Captured so moves and the release still arrive while the pointer is outside the surface.
        _camera.Surface.CaptureMouse();
    }

    /// <summary>Ends the drag, and releases the pointer.</summary>
    private void End()
    {
        _drag = null;
        if (_camera.Surface.IsMouseCaptured)
        {
            _camera.Surface.ReleaseMouseCapture();
        }
    }

    /// <summary>Aims the view at the model when the surface first appears.</summary>
    private void OnShownFirst(object _, RoutedEventArgs __)
    {
        // Unhooked first, so later reloads do not reset the view.
        _camera.Surface.Loaded -= OnShownFirst;
        GuardedAction.Run(ShowFront);
    }

    /// <summary>Starts a drag on a button press.</summary>
    private void OnMouseDown(object _, MouseButtonEventArgs e) =>
        GuardedAction.Run(() => e.Handled = Press(e.ChangedButton, Keyboard.Modifiers, e.ClickCount, e.GetPosition(_camera.Surface)));

    /// <summary>Moves the drag; a drag whose button is no longer down is ended.</summary>
    private void OnMouseMove(object _, MouseEventArgs e) =>
        GuardedAction.Run(() =>
        {
            // A release outside the window may never arrive; without this the drag would keep
            // following a free pointer.
            if (_drag is not null && StateOf(e, _button) is not MouseButtonState.Pressed)
            {
                // The button was let go where no release was seen.
                End();
            }

            // Moves with the first button held are also taken, even inside the click distance.
            e.Handled = Move(e.GetPosition(_camera.Surface)) || e.LeftButton is MouseButtonState.Pressed;
        });

    /// <summary>Ends the drag; a click is reported.</summary>
    private void OnMouseUp(object _, MouseButtonEventArgs e) =>
        GuardedAction.Run(() => e.Handled = Release(e.ChangedButton));

    /// <summary>Zooms about the pointer position.</summary>
    private void OnMouseWheel(object _, MouseWheelEventArgs e)
    {
        // The notch is taken by the scene.
        e.Handled = true;
        GuardedAction.Run(() => Wheel(e.Delta, e.GetPosition(_camera.Surface)));
    }

    /// <summary>The state of the given drag button.</summary>
    private static MouseButtonState StateOf(MouseEventArgs e, MouseButton button) =>
        button is MouseButton.Middle ? e.MiddleButton : e.LeftButton;
}
