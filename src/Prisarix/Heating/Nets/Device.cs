/*
 * Base for heating-net devices placed in a drawing. It takes the heating settings and a wrapper
 * factory from the container, keeps a cancellable Category with change events, reports its level
 * relative to the floor, and offers helpers that draw a flow-direction triangle and cross-shaped
 * connection points on layers derived from the device layer. It also builds pipe models for the
 * extension geometry of a thread at a connection point. To do that it opens the drawing object
 * through a wrapper, reads the segments, and turns each one into a two-point tube model sized from
 * the pipe database.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Prisarix.Acad;
using Prisarix.Acad.BuildingModel;
using Prisarix.Acad.Module;
using Prisarix.CAE.Desing;
using Prisarix.CAE.Localization;
using Prisarix.CAE.Objects;
using Prisarix.Graphic.DrawStyles;
using Prisarix.Piping.Common;
using Prisarix.Piping.Common.Base;
using Prisarix.Piping.Common.BuildingModel;
using Prisarix.PipingDB;
using Prisarix.Studio.Tree;
using Prisarix.Utils.Point3d;
using Prisarix.ValueObjects;
using Prisarix.Data;
using System.ComponentModel;
using Prisarix.Acad.Objects;
using Prisarix.Graphic;
using Prisarix.Heating;
using Prisarix.Heating.Nets.Localization;
using Prisarix.Kit;
using Prisarix.Piping.Common.Ifaces;
using Prisarix.Piping.Common.Localization;
using Prisarix.Acad.Localization;
using Prisarix.Piping.Common.Module;
using Prisarix.Platform.Localization;
using Prisarix.Platform.Platform;
using Prisarix.Studio;
using Prisarix.Studio.DocCore;
using Prisarix.Utils;
using Prisarix.CAE.Project.Localization;

namespace Prisarix.Heating.Nets;

[NoteTable(Text = PlatformLocalizationDictionary.Оборудование)]
public abstract class Device : AcadDevice, ICategoryProvider, INotifyPropertyChanged, IAbsoluteLevelObject,IAutoSelectProvider
{
    public const int Version = 6;
    private string _category = null!;
    private readonly IWoFactory _acadServicesWoFactory;
    protected const double ConnectionPointLengthCoef = 0.04;

    /// <summary>
    /// Devices start as slave objects with auto-selection switched on. The container must supply
    /// IHtSettingService and IWoFactory.
    /// </summary>
    protected Device( IAcadNet net, Platform.Platform.IContainer container) : base( net )
    {
        SettingService = container.Resolve<IHtSettingService>();
        _acadServicesWoFactory = container.Resolve<IWoFactory>();
        IsSlave = true;
        AutoSelect = true;
    }

    public override string ToString()
    {
        return string.Empty;
    }

    /// <summary>
    /// Adds the device's own Level to the given zero level before formatting; for example, Level
    /// 1.2 on a floor at 3.0 formats 4.2.
    /// </summary>
    public string GetAbsoluteLevel( double zeroLevel )
    {
        return HeightFormatUtils.GetFormatedAbsolutHeight( Level + zeroLevel );
    }
    [Prisarix.Reflection.PropertyOrder( 120 )]
    [UgoProperty]
    [Prisarix.Reflection.Property(Text = HtNetsLocalizationDictionary.АвтоподборПрибора, Category = PlatformLocalizationDictionary.Общие)]
    public bool AutoSelect { get; set; }

    #region ICategoryProvider Members

    public event EventHandler? CategoryChanged;
    public event CancelEventHandler? CategoryChanging;

    protected IHtSettingService SettingService { get; }

    [DataFieldPrimitive( Text = PipingCommonLocalizationDictionary.Категория, Category = PlatformLocalizationDictionary.Общие)]
    [Prisarix.Reflection.Property(Text = PipingCommonLocalizationDictionary.Категория, Category = PlatformLocalizationDictionary.Общие, ReadOnly = true, ExceptApplication = new[] { ApplicationTypeEnum.Document } )]
    public virtual string Category
    {
        get => _category;
        set
        {
            // Assigning an equal value does nothing and fires neither event. If a handler cancels
            // CategoryChanging, the old value stays and CategoryChanged is not raised.
            if( _category != value && OnCategoryChanging() )
            {
                _category = value;
                OnCategoryChanged();
            }
        }
    }


    [NoteField( Text = typeof( CadToolwareLocalizationDictionary  ) )]
    public string NoteLevel
    {
        get
        {
            // When no floor contour is found, the floor height falls back to 0.0, so the note
            // shows the device level on its own.
            var floorContour = this.GetContour<TbFloorContour>();
            double floorHeight = floorContour?.FloorAbsolutHeight ?? 0.0;
            return GetAbsoluteLevel( floorHeight );
        }
    }

    protected virtual bool OnCategoryChanging()
    {
        // All subscribers share one args object, so any handler that sets Cancel vetoes the change
        // unless a later handler clears it. With no subscribers the change is always allowed.
        if( CategoryChanging != null )
        {
            var e = new CancelEventArgs( false );
            CategoryChanging( this, e );
            return !e.Cancel;
        }
        return true;
    }

    protected virtual void OnCategoryChanged()
    {
        CategoryChanged?.Invoke( this, EventArgs.Empty );
    }

    #endregion

    protected void DrawDirection()
    {
        // Devices that cannot stretch use 0, giving pointY 20; a StretchSizeY of 40 gives pointY
        // 40.
        var stretchSizeY = (this as IStretchObject)?.StretchSizeY ?? 0;
        var pointY = 20.0 + stretchSizeY / 2.0;
        var layer = GetDeviceLayer();
        // Without a device layer the lines go to layer "0" instead of the "_DIR" layer derived
        // from the device layer name.
        var layerName = layer != null ? GetDirectionLayerName( layer.LayerName ) : "0";
        // The three lines form a triangle. Its base runs from (100,-pointY) to (-100,-pointY), and
        // its two sides meet at (0,-pointY-56), 56 units below the base.
        WoGraphicContext.WoGraphicsAddLine( new Point3d( 0.0, -pointY - 56.0, 0 ), new Point3d( 100.0, -pointY, 0 ), layerName, true );
        WoGraphicContext.WoGraphicsAddLine( new Point3d( 0.0, -pointY - 56.0, 0 ), new Point3d( -100.0, -pointY, 0 ), layerName, true );
        WoGraphicContext.WoGraphicsAddLine( new Point3d( 100.0, -pointY, 0 ), new Point3d( -100.0, -pointY, 0 ), layerName, true );
    }

    /// <summary>
    /// For example, a device layer "X" gives "X_DIR".
    /// </summary>
    public string GetDirectionLayerName( string htDeviceLayerName )
    {
        return htDeviceLayerName + "_DIR";
    }

    public virtual AcadSystemLayer GetDeviceLayer()
    {
        return Layers.Devices;
    }

    public string GetConnectionPointLayerName( string layerName )
    {
        return layerName + "_CP";
    }

    /// <summary>
    /// Each extension segment becomes its own tube model with a fresh GlobalId, a circular section
    /// sized by the pipe radius for dbId, and exactly its start and end points. A systemId of -1
    /// leaves the model's default system. The list is empty when the object has no extension
    /// segments.
    /// </summary>
    protected List<IBuildingModelObject> GetBuildingModelTubeExtensions( IAcadObject acadObject, int cpIndex, string threadId, int dbId , bool autoSelect, int systemId = -1 )
    {
        List<IBuildingModelObject> tubeModelExtensionsList = new List<IBuildingModelObject>();
        foreach( Segment elementExtensionGeometry in GetThreadExtensions( acadObject.AcId, threadId, cpIndex ) )
        {
            var extensionViewPart = new SectionTraceViewPart( true, 0.0, 0.0, 0.0 ) { UseConnectorHeight = false };
            var tubeModelDwgViewCreator = new Prisarix.Piping.Common.Module.BuildingModel.ModelObjectsDwgVeiwsCreators.TubeModelDwgViewCreator();
            tubeModelDwgViewCreator.SetPipeData( PipeProjectDatabase.DbPipe.GetPipe( dbId ) );
            TubeModel tubeExtensionModel = new TubeModel( new GlobalId(), tubeModelDwgViewCreator, dbId );
            var pipeRadious = PipeProjectDatabase.DbPipe.GetRadius( dbId );
            CircleSectionItem circleSectionItem = new CircleSectionItem( pipeRadious );
            extensionViewPart.SectionItem = circleSectionItem;
            tubeExtensionModel.AddPoint( elementExtensionGeometry.StartPoint );
            tubeExtensionModel.AddPoint( elementExtensionGeometry.EndPoint );
            tubeExtensionModel.AutoSelect = autoSelect;
            
            tubeExtensionModel.ViewParts.Add( extensionViewPart );
            if(systemId != -1)
                tubeExtensionModel.SystemId = systemId;
            
            tubeModelExtensionsList.Add( tubeExtensionModel );
        }
        return tubeModelExtensionsList;
    }

    IEnumerable<Segment> GetThreadExtensions( GlobalId acId, string threadId, int cpInd )
    {
        List<Segment> trubAxis;
        // The using block disposes the wrapper even if reading throws. In that case Close is
        // skipped and cleanup relies on Dispose.
        using( IWsWoWrapper wrapper = _acadServicesWoFactory.NewWsWoWrapper() )
        {
            wrapper.WorkWith( acId );
            wrapper.Open();
            trubAxis = wrapper.WoElement.GetElementExtensionGeometry( threadId, cpInd );
            wrapper.Close();
        }
        return trubAxis;
    }

    protected void DrawConnectionPoint( double x )
    {
        // The mark's half-size is the schematic pipe spacing times 0.04, converted for this
        // object's paper; for example, a spacing of 500 gives 20 before conversion.
        var size = CwPlatform.ResolveNotNull<IPaperSizeService>().GetPaperSize( SettingService.Settings.DistanceBetweenPipesOnSchema * ConnectionPointLengthCoef , AcId.paperId );
        // Two diagonals through (x,0) draw an X of width 2*size. It goes on the connection-point
        // layer derived from the object's own LayerName, not from GetDeviceLayer.
        WoGraphicContext.WoGraphicsAddLine( new Point3d( x - size, -size, 0 ), new Point3d( x + size, size, 0 ), GetConnectionPointLayerName( LayerName ), true );
        WoGraphicContext.WoGraphicsAddLine( new Point3d( x - size, size, 0 ), new Point3d( x + size, -size, 0 ), GetConnectionPointLayerName( LayerName ), true );
    }
}
