/*
 * Wraps a canal and its trace segment as a specification entry whose database id defaults to -1
 * and count to 1. Child report objects come straight from the canal, and IsSpec always reads true.
 */
using Prisarix.SCS;
using System.Collections.Generic;
using Prisarix.CAE.Model.BoM;
using Prisarix.CAE.Model.Markers;
using Prisarix.Data;

namespace Prisarix.ObjectLib.WireCommon.Canals.Canal
{
  public sealed class ScsCanalSpecificationWrapper : IDbSpecificationObject, IDbIdProvider
  {
    public IScsCanal Canal { get; }
    public IScsWireTraceSegment Segment { get; }

    public int DbId { get; set; } = -1;
    public double SpecCount { get; set; } = 1;


    public ScsCanalSpecificationWrapper(IScsCanal canal, IScsWireTraceSegment segment)
    {
      Guard.ThrowIf.Argument.IsNull(segment);
      Guard.ThrowIf.Argument.IsNull(canal);
      Canal = canal;
      Segment = segment;
    }

    public List<IDbSpecificationObject> GetChildReportObjects(IMarkersFiltersInfo specFiltersInfo)
    {
      Guard.ThrowIf.Argument.IsNull(specFiltersInfo);
      return Canal.GetChildReportObjects(specFiltersInfo);
    }

    #region ISpec
    public bool IsSpec
    {
      get => true;
      // Assignments are discarded, so the wrapper always counts as a specification entry.
      set
      {
        // ignore
      }
    }
    #endregion ISpec
  }
}
