/*
 * Exposes automatic marking of a net's objects as a component. The injected services are held and
 * handed to a new ScsMarker on each MarkObjects call, so no marking state carries between calls.
 */
using Prisarix.Acad;
using Prisarix.Acad.Ifaces;
using Prisarix.CAE.MarkService;
using Prisarix.Guard;
using Prisarix.ModuleBase;
using Prisarix.Utils;

namespace Prisarix.SCS
{
    [Component]
    public sealed class ScsMarkService : IScsMarkService
    {
        private readonly IScsLanPortAttacher _scsLanPortAttacher;

        private readonly ICaeMarkableService _caeMarkableService;

        private readonly IScsValueSettingService _scsValueSettingService;

        private readonly INoteService _noteService;

        private readonly ICursor _cursor;

        public ScsMarkService(IScsLanPortAttacher scsLanPortAttacher,
            ICaeMarkableService caeMarkableService,
            IScsValueSettingService scsValueSettingService,
            INoteService noteService,
            ICursor cursor)
        {
            // A null attacher, markable service, note service or cursor fails construction; the
            // value setting service is stored as given.
            ThrowIf.Argument.IsNull(scsLanPortAttacher, "scsLanPortAttacher");
            ThrowIf.Argument.IsNull(caeMarkableService, "caeMarkableService");
            ThrowIf.Argument.IsNull(noteService, nameof(noteService));
            ThrowIf.Argument.IsNull(cursor, nameof(cursor));

            ThrowIf.Argument.IsNull(caeMarkableService, "caeMarkableService");

            this._scsLanPortAttacher = scsLanPortAttacher;
            _caeMarkableService = caeMarkableService;
            _scsValueSettingService = scsValueSettingService;
            _noteService = noteService;
            _cursor = cursor;
        }

        public void MarkObjects(IAcadNet net)
        {
            // The marker receives the same service instances this component holds and does all the
            // marking.
            var markService = new Prisarix.SCS.AutoMark.ScsMarker(_scsLanPortAttacher, _caeMarkableService, _scsValueSettingService,
                _noteService, _cursor);
            markService.MarkObjects(net);
        }
    }
}
