/*
 * Reruns slot tracing: under a wait cursor it loads a net and clears it through the bus builder,
 * then loads another net and passes it to the auto-trace service. Each step obtains its own net
 * from the factory, so the trace works on a net loaded after the clear has finished rather than on
 * the instance that was cleared.
 */
using Prisarix.Acad;
using Prisarix.Acad.CadCommand;
using Prisarix.Acad.Net;
using Prisarix.Common.Guard;
using Prisarix.OPS.Interfaces.Services;
using Prisarix.Utils;

namespace Prisarix.OPS.AddIn.CadCommand
{
    /// <summary>
    /// Класс автотрассировки линий связи.
    /// </summary>
    [CadCommand]
    public sealed class RetraceSlots : ICadCommand
    {
        private readonly ICursor _cursor;
        private readonly IAcadNetFactory _acadNetFactory;
        private readonly IOpsBusBuilder _opsBusBuilder;
        private readonly IAutoTraceService _autoTraceService;

        /// <summary>
        /// .ctor
        /// </summary>
        public RetraceSlots(ICursor cursor, IAcadNetFactory acadNetFactory, IOpsBusBuilder opsBusBuilder, IAutoTraceService autoTraceService)
        {
            Guard.ThrowIf.Argument.IsNull(cursor, nameof(cursor));
            Guard.ThrowIf.Argument.IsNull(acadNetFactory, nameof(acadNetFactory));
            Guard.ThrowIf.Argument.IsNull(opsBusBuilder, nameof(opsBusBuilder));
            Guard.ThrowIf.Argument.IsNull(autoTraceService, nameof(autoTraceService));

            _cursor = cursor;
            _acadNetFactory = acadNetFactory;
            _opsBusBuilder = opsBusBuilder;
            _autoTraceService = autoTraceService;
        }

        /// <summary>
        /// .Net
        /// </summary>
        public string Group => "CWP_SCS_TOOLBAR_CMDS";

        /// <summary>
        /// .Net
        /// </summary>
        public string Name => "OPS_RETRACE";

        /// <summary>
        /// .Net
        /// </summary>
        public CadCommandTypeEnum Type => CadCommandTypeEnum.Dialog;

        /// <summary>
        /// .Net
        /// </summary>
        public void Invoke()
        {
            // The cursor handle is disposed when the block exits, including when Clear or
            // AutoTraceSlots throws.
            using (_cursor.SetCursor(Cursors.Wait))
            {
                // Clear runs before AutoTraceSlots so the trace starts from the cleared state.
                Clear();
                AutoTraceSlots();
            }
        }

        private void AutoTraceSlots()
        {
            IAcadNet net = GetIAcadNetInstance();
            _autoTraceService.AutoTraceSlots(net);
        }

        private void Clear()
        {
            IAcadNet net = GetIAcadNetInstance();
            _opsBusBuilder.Clear(net);
        }

        /// <summary>
        /// Creates a new net on every call and loads it with the flag false before returning it.
        /// </summary>
        private IAcadNet GetIAcadNetInstance()
        {
            var net = _acadNetFactory.NewNet();
            net.Load(false);
            return net;
        }
    }
}
