/*
 * Breaks a trace connector at the vertex identified by the first selected object's id, delegating
 * the work to the native connector splitter.
 */
using System.Collections.Generic;
using Prisarix.Acad.Interop.NativeComponent;
using Prisarix.Utils;

namespace Prisarix.Acad.CadContextMenu.Commands.TraceCommands
{
    public sealed class BreakTraceVertexCommandAction
    {
        private readonly IWoConnectorSplitter _woConnectorSplitter;

        public BreakTraceVertexCommandAction(IWoConnectorSplitter woConnectorSplitter)
        {
            Guard.ThrowIf.Argument.IsNull(woConnectorSplitter, nameof(woConnectorSplitter));

            _woConnectorSplitter = woConnectorSplitter;
        }

        public void Invoke(IReadOnlyList<IAcadObject> objects)
        {
            Guard.ThrowIf.Argument.IsNull(objects, nameof(objects));

            // Only the first object is used and no support check runs here; the selection reaches
            // the splitter as given.
            _woConnectorSplitter.BreakVertex(objects[0].AcId);
        }
    }
}
