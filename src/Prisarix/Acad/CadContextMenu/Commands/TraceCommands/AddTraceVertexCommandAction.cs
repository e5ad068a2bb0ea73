/*
 * Inserts a vertex into a trace connector identified by the first selected object's id, after the
 * same support check that the add-vertex menu builder uses.
 */
using System.Collections.Generic;
using Prisarix.Acad.Interop.NativeComponent;
using Prisarix.Utils;

namespace Prisarix.Acad.CadContextMenu.Commands.TraceCommands
{
    public sealed class AddTraceVertexCommandAction
    {
        private readonly IWoConnectorSplitter _woConnectorSplitter;

        public AddTraceVertexCommandAction(IWoConnectorSplitter woConnectorSplitter)
        {
            _woConnectorSplitter = woConnectorSplitter;
        }

        public void Invoke(IReadOnlyList<IAcadObject> objects)
        {
            Guard.ThrowIf.Argument.IsNull(objects, nameof(objects));

            // Checking again here makes an unsupported selection return silently instead of
            // reaching the splitter.
            if (!new TraceVertexCommandsSupportChecker().Support(objects))
            {
                return;
            }

            _woConnectorSplitter.InsertVertex(objects[0].AcId);
        }
    }
}
