/*
 * Applies vertical-canal settings to a vertical trace through its own VerticalCanalOptions object,
 * then saves and redraws the trace; reading parameters goes to the same object, and last-used data
 * is not stored.
 */
using System.Collections.Generic;
using Prisarix.Acad;
using Prisarix.Acad.FloatingPropertyPage;
using Prisarix.Acad.Interop.NativeComponent;
using Prisarix.CAE.Module;
using Prisarix.SCS;

namespace Prisarix.ObjectLib.Core.Canals.CanalService
{
    /// <summary>
    /// Установщик данных без шага установки
    /// </summary>
    public sealed class EmptyVerticalCanalDataSetter : ITraceDataSetter
    {
        /// <summary>
        /// Each setter creates its own options object here.
        /// </summary>
        private readonly VerticalCanalOptions _canalOptions = new();

        /// <summary>
        /// Установить данные канала
        /// </summary>
        /// <param name="traceObject"></param>
        public void SetDataToTrace(ITraceObject traceObject)
        {
            // A null or non-vertical trace throws before anything changes; the save and view
            // update run after the options are applied.
            Guard.ThrowIf.Argument.IsNull(traceObject, nameof(traceObject));
            var vt = traceObject as ScsVericalTrace;
            Guard.ThrowIf.Precondition.Failed(vt != null, "traceObject is ScsVericalTrace");
            _canalOptions.SetDataToTrace(traceObject);
            vt.Save();
            vt.UpdateView(false);
        }

        public void GetParamsFromObject(IAcadObject obj)
        {
            _canalOptions.GetParamsFromObject(obj);
        }

        public void SetLastUsedData(LastSelectedMenuItem data)
        {
        }

        /// <summary>
        /// Finds the graph node at index 0 of the trace and lists the objects attached to it,
        /// keeping those that are traces with a canal and skipping the node itself.
        /// </summary>
        private List<ScsTrace> GetConnectedTraces(IAcadObject trace)
        {
            var net = trace.Net;
            var whlIter = net.WoHlGraphIterator;
            var nodeId = new GlobalId();
            whlIter.GetNode(out nodeId, trace.AcId, 0);
            whlIter.GetNodeObjects(out var connectedTracesIds, out _, nodeId);
            Guard.ThrowIf.Variable.IsNull(connectedTracesIds, nameof(connectedTracesIds));
            var connectedTraces = new List<ScsTrace>(connectedTracesIds.Length);
            foreach (var connectedTraceId in connectedTracesIds)
            {
                if (connectedTraceId == nodeId)
                    continue;
                if (!(net.OpenObject(connectedTraceId) is ScsTrace connectedTrace))
                    continue;
                if (connectedTrace.Canal == null)
                    continue;
                connectedTraces.Add(connectedTrace);
            }

            return connectedTraces;
        }

        /// <summary>
        /// Returns the first trace when every trace has a canal of the same type and DbId; a single
        /// trace is returned without checks, and an empty list gives null. Example: three traces
        /// whose tube canals all have DbId 5 give the first one, while any differing type or id
        /// gives null.
        /// </summary>
        private ScsTrace FindReferenceTrace(IReadOnlyList<ScsTrace> traces)
        {
            if (traces.Count == 0)
                return null;
            if (traces.Count == 1)
                return traces[0];

            var refTrace = traces[0];
            if (refTrace.Canal == null)
                return null;
            for (var i = 1; i < traces.Count; i++)
            {
                if (traces[i].Canal == null)
                    return null;
                if (traces[i].Canal.GetType() != refTrace.Canal.GetType())
                    return null;
                if (traces[i].Canal.DbId != refTrace.Canal.DbId)
                    return null;
            }

            return refTrace;
        }
    }
}
