/*
 * A heating-net input/output node. Every title assigned to it goes into a shared names cache. On
 * each view recalculation its height is synced from the single pipe thread attached to it. The
 * sync runs only when exactly one trace with exactly one thread is attached: it reads that
 * thread's height at this node's connection point, stores and saves it if it differs, then sets
 * the 3D centre height. The sub-graphics add a vertical axis for every distinct thread of the
 * attached traces.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Prisarix.Acad;
using Prisarix.Acad.BuildingModel;
using Prisarix.Acad.SlopeTraceKit;
using Prisarix.CAE.Db;
using Prisarix.CAE.Desing;
using Prisarix.CAE.Localization;
using Prisarix.CAE.Module;
using Prisarix.CAE.Objects;
using Prisarix.CAE.Project;
using Prisarix.EBimTools;
using Prisarix.Reflection;
using Prisarix.Utils;
using Prisarix.Extensions;
using Prisarix.Common.Nets;
using Prisarix.Graphic;
using Prisarix.Heating;
using Prisarix.Heating.DB;
using Prisarix.Data;
using Prisarix.Heating.Nets.Localization;
using Prisarix.Kit;
using Prisarix.Platform.Localization;
using Prisarix.Piping.Common;
using Prisarix.Piping.Common.BuildingModel;
using Prisarix.Piping.Common.Pipes;
using Prisarix.Studio;
using Prisarix.Studio.Tree;
using Prisarix.ValueObjects;
using Prisarix.Platform.Platform;
using Prisarix.Studio.Localization;
using Prisarix.Piping.Common.Localization;

namespace Prisarix.Heating.Nets;

public class HeatingInOut : AcadNode, INameProvider, INeedableUpdate
{
    public const int Version = 4;
    readonly IAcadNetService _acadNetService;
    readonly IHeatingInputOutputNamesCache _heatingInputOutputNamesCache=null!;

    public HeatingInOut( IAcadNet net, Platform.Platform.IContainer container) : base( net )
    {
        _acadNetService = container.ResolveNotNull<IAcadNetService>();
        _heatingInputOutputNamesCache = container.ResolveNotNull<IHeatingInputOutputNamesCache>();
    }

    /// <summary>
    /// For callers that have no container; it uses the platform-wide container instead.
    /// </summary>
    public HeatingInOut( IAcadNet net ) : this( net, CwPlatform.ResolveNotNull<Platform.Platform.IContainer>() )
    {
    }

    [PropertyOrder( 90 )]
    [UgoProperty]
    [Prisarix.Reflection.Property(
        Text = PlatformLocalizationDictionary.Name_,
        Category = PlatformLocalizationDictionary.Common
        )]
    [TypeConverter( typeof( HeatingInputOutputNamesConverter ) )]
    public override string TitleName
    {
        get => base.TitleName;
        set
        {
            // Every assignment goes to the cache, including repeats; how duplicates are handled is
            // up to the cache.
            base.TitleName = value;
            _heatingInputOutputNamesCache.Add( value );
        }
    }

    [PropertyOrder( 110 )]
    [UgoProperty]
    [Prisarix.Reflection.Property(Text = PlatformLocalizationDictionary.Height, Category = PlatformLocalizationDictionary.Common, ReadOnly = false)]
    public double Level { get; set; }

    /// <summary>
    /// Returns false with level 0 in four cases: there isn't exactly one connected trace, that
    /// trace isn't a TbTrace with exactly one thread, the thread is null, or this node has no
    /// connection point on it (index below 0).
    /// </summary>
    bool GetAutoHeightLevel( out double level )
    {
        level = 0;
        // Получаем список линий связанных с объектом, для вычисления автоматической высоты трубы.
        List<IAcadTrace> connectedTraces = _acadNetService.GetConnectedTraces( this );
        if( connectedTraces.Count != 1 )
            return false;
        TbTrace trace = connectedTraces[0] as TbTrace;
        // For a trace that is not a TbTrace, trace?.Threads.Count is null, and null != 1 is true,
        // so that case returns here before the dereference below.
        if( trace?.Threads.Count != 1 )
            return false;
        TbTraceThread thread = trace.Threads[0];
        if( thread == null )
            return false;
        int cpInd = _acadNetService.GetThisObjCpIndConnectedToThatObj( trace, this );
        if( cpInd < 0 )
            return false;
        level = thread.GetHeightByCpIndex( cpInd );
        return true;
    }

    protected override void OnRecalcView()
    {
        double level;
        // EqualsWithEpsilon prevents a save over tiny floating-point differences. When no
        // automatic level is found, the manually set Level is kept.
        if( GetAutoHeightLevel( out level ) && !Level.EqualsWithEpsilon( level ) )
        {
            Level = level;
            this.SaveMe();
        }

        // This runs even without an automatic level, so the 3D centre always follows the current
        // Level.
        SetCenter3DHeight( Level );
        return;
    }

    protected override List<IViewPart> GetSubObjectGraphics()
    {
        List<IViewPart> subPart = new List<IViewPart>();

        // Traces that are not TbTrace are dropped here and get no axis.
        var connectedTraces = _acadNetService.GetConnectedTraces( this ).OfType<TbTrace>().ToList();
        List<string> connectedThreads =
            GetConnectedThreads( connectedTraces
                );
        foreach( var threadId in connectedThreads )
        {
            var verticalLine = SectionTraceViewPartCreator.CreateThreadVerticalAxe( threadId, new Utils.Point3d.Point3d(), 0 );
            subPart.Add( verticalLine );
        }

        return subPart;
    }

    /// <summary>
    /// Keeps first-seen order and skips null traces and repeated thread ids. For example, traces
    /// with threads [a,b] and [b,c] give [a,b,c]. The Contains check makes the cost grow
    /// quadratically with the number of threads.
    /// </summary>
    public static List<string> GetConnectedThreads( List<TbTrace> traces )
    {
        List<string> connectedThreads = new List<string>();
        foreach( var tbTrace in traces )
        {
            if( tbTrace == null )
                continue;

            foreach( TbTraceThread thread in tbTrace.Threads )
            {
                if( !connectedThreads.Contains( thread.ThreadId ) )
                    connectedThreads.Add( thread.ThreadId ) ;
            }
        }

        return connectedThreads;
    }

    #region INameProvider Members

    public int BuildingIndex
    {
        get { return GetBuildingIndex(); }
    }

    /// <summary>
    /// For INameProvider, Name simply returns TitleName.
    /// </summary>
    public string Name
    {
        get { return TitleName; }
    }

    #endregion
}
