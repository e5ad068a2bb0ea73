/*
 * Route filter for bus tracing that decides whether a cord may run along a trace segment and turns
 * that into a path cost. Passable segments cost their length and blocked ones cost 1000 times it,
 * so they are avoided but still usable. Canal rules are resolved per mount system through a cached
 * OpsFireProofSystemContainer.
 */
using Prisarix.Acad;
using Prisarix.Common.Nets;
using Prisarix.ObjectLib.WireCommon.Db.DbWireCanals;
using Prisarix.SCS;

namespace Prisarix.OPS.BusBuilder.FireProofCable
{
  public sealed class OpsBusFireProofContainer : IDijkstraFilter
  {
    private const double PenaltyCoefficient = 1000;
    private readonly bool _isFireProofMode;
    private readonly OpsFireProofSystemContainer _systemsContainer;
    
    public OpsBusFireProofContainer(bool isFireProofMode)
    {
      _isFireProofMode = isFireProofMode;
      _systemsContainer = new OpsFireProofSystemContainer(isFireProofMode);
    }
    
    public bool IsWayBySegment(ITraceSegment segment, ScsCord cord)
    {


      // When the static fire-proof tracing switch is off, every segment is passable.
      if (!OpsBusBuilder.IsTraceFireProofMode)
        return true;

      if (segment.SegmentLength <= 0)
        return true;



      if (!(segment.RealTrace is IScsWireTraceSegment wireTraceSegment))
        return true;

      var canal = wireTraceSegment.Canal;

      if (canal is null)
        return true;

      // This is an exact type match, so canal subclasses skip this branch. In fire-proof mode a
      // plain canal passes only below length 50.
      if (canal.GetType() == typeof(ScsCanal))
      {
        if (_isFireProofMode)
        {
          if (segment.SegmentLength < 50)
            return true;
          else
          {
            return false;
          }
        }
        
        return true;
      }

      var dbCanal = canal.Db;

      if (dbCanal is null)
        return true;


      return  _systemsContainer.GetOrAdd(dbCanal).IsCableCompatible(cord);
    }

    public double GetSegmentCost(IDijkstraSegment dijkstraSegment)
    {
      // Without CurrentCord no check is made. For example, a blocked segment of length 12 costs
      // 12000.
      if (dijkstraSegment is ITraceSegment trace && CurrentCord != null)
      {
        if (IsWayBySegment(trace, CurrentCord))
          return dijkstraSegment.Length;
        else
          return dijkstraSegment.Length * PenaltyCoefficient;
      }
      
      return dijkstraSegment.Length;
    }

    public object FilterObject { get; set; }
    public ScsCord CurrentCord { get; set; }
  }
}
