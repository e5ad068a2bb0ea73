/*
 * WPF control that shows the selected graphic as an OpenGL scene and exposes bound, localized size
 * and coordinate strings for it. Setting SelectedDbGraphic stores the graphic, refreshes the view
 * and registers this control with a weak event manager for the graphic's GraphicChanged event, so
 * later changes arrive through ReceiveWeakEvent and rerun UpdateViewAndEnvironment. A refresh
 * raises change notifications for the six dimension strings, rebuilds the polygons of
 * _glSceneControl through the resolved IOpenGlPolygonFactory, then notifies IsAutoSize and updates
 * the camera. Everything displayed is read through GraphicView, which prefers the simplified view
 * and scales it to ObjectWithDimensions when the graphic selects its size automatically.
 */
using System;
using System.ComponentModel;
using System.Windows.Controls;
using Prisarix.Graphic.Interfaces;
using Prisarix.Graphic.UI.UI.SharpGlControl;
using Prisarix.Platform.WeakEventManager;
using static System.Math;
using Prisarix.Platform.Localization;
using Prisarix.Utils;

namespace Prisarix.Graphic.UI.UI;

public partial class OpenGlGeometry3DViewControl : UserControl, INotifyPropertyChanged, ICwWeakEventListener, IGeometry3DViewerControl
{
	#region Fields

    private IDbGraphic _selectedDbGraphic;
	private readonly IOpenGlPolygonFactory _openGlPolygonFactory;
	private bool _isEditor;
	private PrisarixWeakEventManager<IDbGraphic, EventArgs, OpenGlGeometry3DViewControl> _graphicChangedEventManager;


	#endregion

	public OpenGlGeometry3DViewControl()
	{
		InitializeComponent();
        // The parameterless constructor offers no way to inject the factory, so it is resolved
        // from the platform container here.
        _openGlPolygonFactory = CwPlatform.ResolveNotNull<IOpenGlPolygonFactory>();
    }

	#region Свойства

	/// <summary> строка с размером в мм по оси X (по ширине) </summary>
	public string SizeXStr
	{
		get
		{
			// GraphicView is recomputed on every read, scaling included; with no view the binding
			// gets an empty string. The width is Max.X minus Min.X rounded to two places, e.g. Min
			// 10 and Max 130.5 give 120.5.
			if (GraphicView == null)
				return string.Empty;
			var boundBox = GraphicView.BoundBox;
			return string.Format(PrisarixGraphicLocalizationDictionary.DimensionX_OpenGlGeometry3DViewControl.GetLocalizedString(), Round(boundBox.Max.X - boundBox.Min.X, 2));
		}
	}

	private IGraphicView InternalGraphicView
	{
		get
		{
            // Prefers the simplified view when the graphic has one and falls back to the full
            // view; null when no graphic is selected.
            return SelectedDbGraphic?.SimplifiedGraphicView ?? SelectedDbGraphic?.GraphicView;
		}
	}

	/// <summary> строка с размером в мм по оси Y (по высоте) </summary>
	public string SizeYStr
	{
		get
		{
			if (GraphicView == null)
				return string.Empty;
			var boundBox = GraphicView.BoundBox;
			return string.Format(PrisarixGraphicLocalizationDictionary.DimensionY_OpenGlGeometry3DViewControl.GetLocalizedString(), Round(boundBox.Max.Y - boundBox.Min.Y, 2));
		}
	}

	/// <summary> строка с размером в мм по оси Z (по длине) </summary>
	public string SizeZStr
	{
		get
		{
			if (GraphicView == null)
				return string.Empty;
			var boundBox = GraphicView.BoundBox;
			return string.Format(PrisarixGraphicLocalizationDictionary.DimensionZ_OpenGlGeometry3DViewControl.GetLocalizedString(), Round(boundBox.Max.Z - boundBox.Min.Z, 2));
		}
	}

	/// <summary> строка с координатами по оси X (по ширине) </summary>
	public string CoordXStr
	{
		get
		{
			if (GraphicView == null)
				return string.Empty;
			var boundBox = GraphicView.BoundBox;
			// Unlike the size strings, both bounds are turned into text with the invariant culture
			// before the localized format is applied, so the decimal separator is a point whatever
			// the UI culture.
			return string.Format(PrisarixGraphicLocalizationDictionary.CoordinateX_OpenGlGeometry3DViewControl.GetLocalizedString(), Round(boundBox.Min.X, 2).ToString(System.Globalization.CultureInfo.InvariantCulture), Round(boundBox.Max.X, 2).ToString(System.Globalization.CultureInfo.InvariantCulture));
		}
	}

	/// <summary> строка с координатами по оси Y (по высоте) </summary>
	public string CoordYStr
	{
		get
		{
			if (GraphicView == null)
				return string.Empty;
			var boundBox = GraphicView.BoundBox;
			return string.Format(PrisarixGraphicLocalizationDictionary.CoordinateY_OpenGlGeometry3DViewControl.GetLocalizedString(), Round(boundBox.Min.Y, 2).ToString(System.Globalization.CultureInfo.InvariantCulture), Round(boundBox.Max.Y, 2).ToString(System.Globalization.CultureInfo.InvariantCulture));
		}
	}

	/// <summary> строка с координатами по оси Z (по длине) </summary>
	public string CoordZStr
	{
		get
		{
			if (GraphicView == null)
				return string.Empty;
			var boundBox = GraphicView.BoundBox;
			return string.Format(PrisarixGraphicLocalizationDictionary.CoordinateZ_OpenGlGeometry3DViewControl.GetLocalizedString(), Round(boundBox.Min.Z, 2).ToString(System.Globalization.CultureInfo.InvariantCulture), Round(boundBox.Max.Z, 2).ToString(System.Globalization.CultureInfo.InvariantCulture));
		}
	}


	public bool IsEditor
	{
		get { return _isEditor; }
		set
		{
			_isEditor = value;
			OnPropertyChanged(nameof(IsEditor));
		}
	}

    #endregion

    #region Методы
    /// <summary>
    /// Обновляет отображение и настройки окружения
    /// </summary>
    public void UpdateViewAndEnvironment()
    {
        // UpdateView rebuilds the polygons first; ViewChanged then repeats the string
        // notifications, notifies IsAutoSize and asks the scene control to update its camera once
        // the new polygons are in place.
        UpdateView();
        ViewChanged();
    }


    /// <summary>
    /// Обновляет отображение
    /// </summary>
    public void UpdateView()
    {
        // Bindings are told to re-read before the rebuild; both steps read GraphicView afresh.
        OnSizeChanged();
        BuildSolid();
    }

    /// <summary>
    /// Формирует конечный элемент 
    /// </summary>
    private void BuildSolid()
    {
        // Without a view nothing is built and Polygons is cleared.
        if (GraphicView == null)
        {
            _glSceneControl.Polygons = null;
            return;
        }

        // A new list, one polygon per entity, replaces the previous scene contents.
        _glSceneControl.Polygons = _openGlPolygonFactory.Create(GraphicView);
    }

    private void OnSizeChanged()
	{
		OnPropertyChanged(nameof(SizeXStr));
		OnPropertyChanged(nameof(SizeYStr));
		OnPropertyChanged(nameof(SizeZStr));
		OnPropertyChanged(nameof(CoordXStr));
		OnPropertyChanged(nameof(CoordYStr));
		OnPropertyChanged(nameof(CoordZStr));
	}

	private void ViewChanged()
    {
        OnSizeChanged();
        OnPropertyChanged(nameof(IsAutoSize));

        // The null-conditional call skips the camera update when the scene control field is not
        // set.
        _glSceneControl?.CameraPositionChange();
    }

    public void SetGraphic(IGraphicView graphicView)
    {
        // Without a selected graphic there is nowhere to store the new view, so the call is
        // ignored and nothing is redrawn.
        if (SelectedDbGraphic is null)
            return;

        SelectedDbGraphic.GraphicView = graphicView;
        UpdateViewAndEnvironment();
    }
    #endregion

    #region ICwWeakEventListener Members

    private PrisarixWeakEventManager<IDbGraphic, EventArgs, OpenGlGeometry3DViewControl> GraphicChangedEventManager
	{
		// Created on first use and then reused; the two delegates tell the manager how to attach
		// and detach its handler on IDbGraphic.GraphicChanged, so the control subscribes through
		// the weak event manager rather than with a direct handler.
		get => _graphicChangedEventManager ??= PrisarixWeakEventManager<IDbGraphic, EventArgs, OpenGlGeometry3DViewControl>
			.GetMgr(
				new CwWeakEventManager<IDbGraphic, EventArgs, OpenGlGeometry3DViewControl>.AddRemoveHandler(
					(s, h) => s.GraphicChanged += h),
				new CwWeakEventManager<IDbGraphic, EventArgs, OpenGlGeometry3DViewControl>.AddRemoveHandler(
					(s, h) => s.GraphicChanged -= h));
	}

	public IDbGraphic SelectedDbGraphic
	{
		get => _selectedDbGraphic;
		set
		{
			// The field is set before the notifications and the refresh so every getter they
			// trigger already sees the new graphic.
			_selectedDbGraphic = value;
			OnPropertyChanged(nameof(IsEditorEnabled));
			UpdateViewAndEnvironment();
			// Only a non-null graphic gets a listener.
			if (_selectedDbGraphic != null)
				GraphicChangedEventManager.AddListener(_selectedDbGraphic, this);
		}
	}

	/// <summary> Возвращает скорректированное графическое отображение</summary>
	public IGraphicView GraphicView
	{
		get
		{
			// Scaling needs both a target object and AutoSelectSize; e.g. AutoSelectSize true with
			// ObjectWithDimensions null returns the unscaled view.
			if (ObjectWithDimensions != null && SelectedDbGraphic is { AutoSelectSize: true })
				return InternalGraphicView?.GetScaledView3D(ObjectWithDimensions);
			else
				return InternalGraphicView;
		}
	}

	/// <summary>
	/// Notified on each SelectedDbGraphic change, since its value follows GraphicView.
	/// </summary>
	public bool IsEditorEnabled => GraphicView != null;

	public bool IsAutoSize => SelectedDbGraphic is { AutoSelectSize: true };

	/// <summary>
	/// Setting this raises no notification and triggers no redraw; UpdateViewAndEnvironment must be
	/// called for new scaling to appear.
	/// </summary>
	public IObjectWithDimensions? ObjectWithDimensions { get; set; }

	public event PropertyChangedEventHandler? PropertyChanged;

	private void OnPropertyChanged(string propertyName)
	{
		PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
	}

	public bool ReceiveWeakEvent(Type managerType, object? sender, EventArgs e)
	{
			// Any GraphicChanged from the listened graphic redraws everything; returning true
			// reports the event as handled.
			UpdateViewAndEnvironment();
		return true;
	}

	#endregion

	public void Dispose()
    {
    }
}
