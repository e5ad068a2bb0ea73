using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Windows;
using HelixToolkit.Wpf.SharpDX;
using Prisarix.Common.Guard;
using PerspectiveCamera=HelixToolkit.Wpf.SharpDX.PerspectiveCamera;

namespace Prisarix.ASU.ProjectEditor.Arrangement;

/// <summary>Поверхность сцены на вьюпорте <see href="https://github.com/helix-toolkit/helix-toolkit/wiki/v3viewports">HelixToolkit</see>.</summary>
/// <seealso cref="SceneSurfaces"/>
public sealed class HelixSceneSurface:ISceneSurface,ISceneCamera
{
	private const double ViewCubeSide=100;
	private readonly SceneHighlight _highlight=new();
	private readonly Viewport3DX _viewport;

	/// <summary>Отрисованные элементы сцены для подсветки.</summary>
	private readonly Func<IReadOnlyList<Element3D>?>_drawn;

	/// <summary>Камера на случай, пока вьюпорту камера ещё не назначена.</summary>
	private readonly PerspectiveCamera _unbound=new();

	public HelixSceneSurface(Viewport3DX viewport,Func<IReadOnlyList<Element3D>?>drawn)
	{
		ThrowIf.Argument.IsNull(viewport,nameof(viewport));
		ThrowIf.Argument.IsNull(drawn,nameof(drawn));
		_viewport=viewport;
		_drawn=drawn;
	}

	/// <see cref="ISceneSurface.Surface"/>
	public FrameworkElement Surface=>_viewport;

	/// <see cref="ISceneCamera.FieldOfView"/>
	public double FieldOfView=>Camera.FieldOfView;

	/// <see cref="ISceneCamera.View"/>
	public SceneView View
	{
		get
		{
			var camera=Camera;
			return new(
				camera.Position,
				camera.Position+camera.LookDirection,
				camera.UpDirection);
		}
		set
		{
			var camera=Camera;
			camera.Position=value.Position;
			// LookDirection is a vector to the target, not a point, matching the getter's
			// Position+LookDirection.
			camera.LookDirection=value.Target-value.Position;
			camera.UpDirection=value.Up;
		}
	}

	/// <summary>Текущая камера вьюпорта; пока не назначена — служебная.</summary>
	private PerspectiveCamera Camera=>_viewport.Camera as PerspectiveCamera??_unbound;

	/// <see cref="ISceneSurface.Highlight"/>
	/// <seealso cref="SceneHighlight"/>
	public void Highlight(ImmutableArray<int>entities)
		=>_highlight.Show(_drawn()??[],entities);

	/// <summary>Попадает ли точка в куб вида <see href="https://github.com/helix-toolkit/helix-toolkit/wiki/v3viewports#view-cube">ViewCube</see>, который забирает щелчки себе.</summary>
	public bool TakesClickAt(Point at)
	{
		if(!_viewport.ShowViewCube)
			return false;

		// В WPF вертикальная координата растёт сверху вниз.
		var side=ViewCubeSide*_viewport.ViewCubeSize/2;
		// Positions run from -1 to 1 across the viewport; for example with width 800 and position
		// 0.8 the center is 400*1.8 = 720.
		var centerX=_viewport.ActualWidth/2*(1+_viewport.ViewCubeHorizontalPosition);
		// The vertical position is negated because the screen Y axis points down.
		var centerY=_viewport.ActualHeight/2*(1-_viewport.ViewCubeVerticalPosition);
		return Math.Abs(at.X-centerX)<=side
			&&Math.Abs(at.Y-centerY)<=side;
	}
}
