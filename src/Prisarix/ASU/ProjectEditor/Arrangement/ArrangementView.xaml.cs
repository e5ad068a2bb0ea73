using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Prisarix.ASU.Arrangement;
using Prisarix.ASU.ProjectEditor.Shell;
using Prisarix.Graphic.Interfaces;
using Prisarix.Graphic.UI;

namespace Prisarix.ASU.ProjectEditor.Arrangement;

/// <summary>
/// Полотно компоновки: плата шкафа (<see cref="PlateView"/>) либо сцена 3D — по режиму плашки
/// (<see cref="ArrangementMode"/>), рядом список неразмещённого оборудования.
/// </summary>
public sealed partial class ArrangementView:UserControl
{
	private ArrangementPane? _pane;
	private IGeometry3DViewerControl?_viewer;
	private SceneNavigation?_navigation;
	private ISceneSurface?_surface;
	private IDbGraphic?_given;
	/// <summary>
	/// Press position in the unplaced list; null once a drag has started or a click was handled, so
	/// one press yields either a drag or a click, never both.
	/// </summary>
	private Point? _pressedAt;
	/// <summary>
	/// The window whose Closed handler is already subscribed; keeps Loaded from subscribing twice
	/// for the same window.
	/// </summary>
	private Window? _window;

	public ArrangementView()
	{
		// The scene viewer is created lazily in ShowMode, not here, so plate-only use never builds
		// the 3D engine.
		InitializeComponent();

		DataContextChanged+=(_,_)=>Attach(DataContext as ArrangementPane);
		// Loaded can fire again after re-parenting; ReleaseViewerWith subscribes once per window.
		Loaded+=(_,_)=>ReleaseViewerWith(Window.GetWindow(this));
		ResetViewButton.Click+=(_,_)=>ResetView();

		// Нажатие в списке неразмещённого оборудования запоминается: из него выходит либо
		// перетаскивание, либо щелчок.
		UnplacedList.PreviewMouseLeftButtonDown+=(_,e)
			=>_pressedAt=((MouseEventArgs)e)
				.GetPosition(UnplacedList);
		UnplacedList.PreviewMouseMove+=OnUnplacedMouseMove;

		// Список сам обрабатывает отпускание кнопки, поэтому щелчок слушается и по обработанным событиям.
		UnplacedList.AddHandler(
			UIElement.MouseLeftButtonUpEvent,
			new MouseButtonEventHandler(OnUnplacedClick),
			handledEventsToo:true);
	}

	/// <summary>Отцепляет навигацию и поверхность и освобождает движок 3D.</summary>
	private void ReleaseViewer()
	{
		// Navigation is disposed before the viewer, because it holds the surface and the viewer's
		// graphic view.
		_navigation?.Dispose();
		_navigation=null;
		_surface=null;
		SceneHost.Content=null;
		_viewer?.Dispose();
		_viewer=null;
		// Clearing the last given scene makes the next ShowScene push the scene into a fresh
		// viewer.
		_given=null;
	}

	/// <summary>Освобождает движок 3D при закрытии окна, в котором стоит полотно.</summary>
	private void ReleaseViewerWith(Window?window)
	{
		if(window==null||window==_window)
			return;
		_window=window;
		window.Closed+=(_,_)=>ReleaseViewer();
	}

	private void Attach(ArrangementPane?pane)
	{
		// Unsubscribing from the old pane keeps it from driving this view after the DataContext
		// changes.
		if(_pane!=null)				_pane.PropertyChanged-=OnPaneChanged;
		_pane=pane;
		if(_pane!=null)				_pane.PropertyChanged+=OnPaneChanged;

		ShowMode();
	}

	private void OnPaneChanged(object? sender,System.ComponentModel.PropertyChangedEventArgs e)
	{
		switch(e.PropertyName)
		{
			case nameof(ArrangementPane.Mode):
				ShowMode();
				break;
			case nameof(ArrangementPane.Scene):
				ShowScene();
				break;
			case nameof(ArrangementPane.PickedInScene):
				ShowPicked();
				break;
		}
	}

	/// <summary>Показывает полотно выбранного режима; движок 3D создаётся при первом показе сцены.</summary>
	private void ShowMode()
	{
		// A null pane counts as plate mode.
		var isScene=_pane?.Mode==ArrangementMode.Scene;
		Plate.Visibility=isScene?Visibility.Collapsed:Visibility.Visible;
		SceneHost.Visibility=isScene?Visibility.Visible:Visibility.Collapsed;

		// Created at most once until ReleaseViewer; a failure inside the guarded action leaves the
		// viewer null, so the next ShowMode retries.
		if(isScene&&	_viewer==null&&		_pane?.CreateViewer is {} createViewer)
			GuardedAction.Run(()=>
			{
				var viewer=createViewer();
				_viewer=viewer;
				SceneHost.Content=viewer;

				_surface=SceneSurfaces.Take(viewer);
				// Navigation needs a surface; viewers with no recognised surface fall back to a
				// fixed corner view in ShowScene.
				_navigation=_surface==null?null
					:new(_surface,()=>viewer.GraphicView);
				if(_navigation!=null)
					_navigation.Clicked+=OnSceneClicked;
			});
		ShowScene();
	}

	/// <summary>Передаёт движку новую сцену и поворачивает вид к ней; затем переносит выделение.</summary>
	/// <seealso cref="ShowPicked"/>
	private void ShowScene()
	{
		// Skipped when the same scene instance is already given, so the camera is not reset to the
		// front on every notification.
		if(_viewer is not{}viewer
			||_given==_pane?.Scene)
			return;

		// Recorded before the guarded call, so a failed hand-over is not retried for the same
		// scene.
		var scene=_given=_pane?.Scene;

		GuardedAction.Run(()=>
		{
			if(_navigation is{}navigation)
			{
				viewer.SelectedDbGraphic=scene;
				navigation.ShowFront();
			}
			else
				viewer.SelectedDbGraphic=scene==null
					?null
					:ViewerScene.TurnedToCorner(scene);
		});

		// A new scene redraws elements, so the highlight must be applied again.
		ShowPicked();
	}
		
	/// <summary>Подсвечивает на сцене выбранное на плашке.</summary>
	/// <seealso cref="ShowScene"/>
	private void ShowPicked()
	{
		if(_surface is {}surface
			&&_pane is {}pane)
			GuardedAction.Run(()=>surface.Highlight(pane.PickedInScene)
			);
	}

	/// <summary>На сцене — вид спереди (без навигации движок пересоздаётся), на плате — масштаб по умолчанию.</summary>
	/// <seealso cref="ReleaseViewer"/>
	private void ResetView()
	{
		if(_pane?.Mode!=ArrangementMode.Scene)
		{
			Plate.ResetZoom();
			return;
		}

		if(_navigation is{}navigation)
			GuardedAction.Run(navigation.ShowFront);
		else
		{
			// Without navigation the camera cannot be reset in place, so the viewer is rebuilt,
			// which also clears the given scene.
			GuardedAction.Run(ReleaseViewer);
			ShowMode();
		}
	}

	/// <summary>Щелчок по сцене передаётся команде выбора на сцене.</summary>
	private void OnSceneClicked(SceneRay ray)
	{
		if(_pane is{}pane
			&&pane.PickInSceneCommand.CanExecute(ray))
			GuardedAction.Run(()=>pane.PickInSceneCommand.Execute(ray));
	}

	/// <summary>Начинает перетаскивание неразмещённого оборудования, когда мышь сдвинулась дальше порога.</summary>
	private void OnUnplacedMouseMove(object sender,MouseEventArgs e)
	{
		if(_pressedAt is not{}pressedAt
			||e.LeftButton!=MouseButtonState.Pressed
			||DeviceUnder(e.OriginalSource) is not{}device)
			return;

		// Drag starts once either axis exceeds the system drag distance; smaller moves still count
		// as a click.
		var moved=e.GetPosition(UnplacedList)-pressedAt;
		if(Math.Abs(moved.X)<SystemParameters.MinimumHorizontalDragDistance
			&&Math.Abs(moved.Y)<SystemParameters.MinimumVerticalDragDistance)
			return;

		// После перетаскивания отпускание кнопки уже не щелчок.
		_pressedAt=null;
		// The data format string must match what the drop target reads; the move effect marks the
		// device as taken from the list.
		GuardedAction.Run(()=>DragDrop.DoDragDrop(UnplacedList,new DataObject("Prisarix.ASU.ArrangedKey",device),DragDropEffects.Move));
	}

	/// <summary>
	/// Щелчок по строке неразмещённого оборудования передаётся команде выбора.
	/// </summary>
	private void OnUnplacedClick(object sender,MouseButtonEventArgs e)
	{
		// Without a recorded press, for example after a drag, releasing the button is not a click.
		if(_pressedAt==null
			||ItemUnder(e.OriginalSource) is not{}part)
			return;

		_pressedAt=null;

		if(_pane is{}pane
			&&pane.PickCommand.CanExecute(part))
			GuardedAction.Run(()=>pane.PickCommand.Execute(part));
	}

	/// <summary>Ключ оборудования строки под указателем, если он есть.</summary>
	private object? DeviceUnder(object? source)=>ItemUnder(source) is{}part
		&&part.Device is {}device
			?device
			:null;

	/// <summary>Строка списка неразмещённого оборудования под источником события; мимо строки — <see langword="null"/>.</summary>
	private ArrangedPartView?ItemUnder(object?source)
		=>source is DependencyObject current
		&&UnplacedList.ContainerFromElement(current) is ListBoxItem
			{DataContext: ArrangedPartView part}?part
		:null;
}
