using System;
using System.Collections.Generic;
using Prisarix.Acad;
using Prisarix.CAE;
using Prisarix.Electrica.Module.Grooming1;
using Prisarix.SCS;

namespace Prisarix.Electrica
{
  /// <summary>
  ///   Подсветка трасс
  /// </summary>
  public sealed class TracesHighlighter
  {
    private readonly IWireTraceSegmentUtils     _wireTraceSegmentUtils;

    private readonly ICaeObjectHighlightService _highlightService;

    /// <summary>
    ///   Инициализирует новый экземпляр класса
    ///   <see cref="TracesHighlighter" />
    /// </summary>
    /// <param name="highlightService">
    ///   Выделение объектов
    /// </param>
    /// <param name="wireTraceSegmentUtils">
    /// </param>
    /// <exception cref="ArgumentNullException">
    ///   <paramref name="highlightService" /> имеет значение null
    ///   .
    /// </exception>
    /// <exception cref="ArgumentNullException">
    ///   <paramref name="wireTraceSegmentUtils" /> имеет значение
    ///   null .
    /// </exception>
    public TracesHighlighter(ICaeObjectHighlightService     highlightService,
                             IWireTraceSegmentUtils wireTraceSegmentUtils)
    {
      Guard.ThrowIf.Argument.IsNull(highlightService, nameof (highlightService));
      Guard.ThrowIf.Argument.IsNull(wireTraceSegmentUtils, nameof (wireTraceSegmentUtils));
      _highlightService     = highlightService;
      _wireTraceSegmentUtils = wireTraceSegmentUtils;
    }

    /// <seealso cref="TracesHighlighter" />
    /// <summary>
    ///   Подсвечивает трассы
    /// </summary>
    /// <param name="wireTrace">
    ///   Выбраная трасса
    /// </param>
    /// <param name="scsWireTraceSegments">
    ///   Коллекция участков кабельных трасс
    /// </param>
    /// <exception cref="ArgumentNullException">
    ///   <paramref name="scsWireTraceSegments" /> имеет значение
    ///   null .
    /// </exception>
    /// <exception cref="ArgumentNullException">
    ///   <paramref name="wireTrace" /> имеет значение null .
    /// </exception>
    public void HighlightTraces(IScsWireTraceSegment wireTrace, List<IScsWireTraceSegment> scsWireTraceSegments)
    {
      Guard.ThrowIf.Argument.IsNull(scsWireTraceSegments, nameof (scsWireTraceSegments));
      Guard.ThrowIf.Argument.IsNull(wireTrace, nameof (wireTrace));
      // If the selected trace has no canal, canalsAreEquals stays false for every segment, so
      // nothing is highlighted.
      var canal = ((IAcadObject)wireTrace.Canal)?.DbRef;
      foreach (var traceSegment in scsWireTraceSegments)
      {
        // Segments that implement IAcadData are skipped entirely and never highlighted.
        if (traceSegment is IAcadData) continue;

        var traceSegmentCanal = ((IAcadObject)traceSegment.Canal)?.DbRef;

        bool areEquals         = _wireTraceSegmentUtils.AreEquals(wireTrace, traceSegment);
        bool canalsAreEquals = canal != null && canal.Equals(traceSegmentCanal);

        // A segment in the same canal that also matches the selected trace is highlighted as the
        // true object. A segment that only shares the canal is highlighted as a friend. Segments
        // in other canals are left alone.
        if (canalsAreEquals && areEquals)
        {
          _highlightService.AddTrueObject(traceSegment.AcId);
        }
        else if (canalsAreEquals)
        {
          _highlightService.AddFriendObject(traceSegment.AcId);
        }
      }
    }
  }
}
