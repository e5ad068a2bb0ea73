using Prisarix.Acad;
using Prisarix.Acad.Ifaces;
using Prisarix.Acad.Interop.NativeComponent;
using Prisarix.Acad.Net;
using Prisarix.Utils;

namespace Prisarix.SCS.Module
{
    /// <summary>
    /// Класс для установки примечаний в соединения на чертежах(сервис)
    /// </summary>
    [Component]
    public sealed class ScsWpNoteInstallService : IScsWpNoteInstallService
    {
        /// <summary>
        /// The service keeps these four dependencies but has no members that use them yet, so any
        /// new member can count on all four being non-null.
        /// </summary>
        private readonly IScsValueSettingService _scsValueSettingService;
        private readonly INoteService             _noteService;
        private readonly IWoBankCollection        _bankCollectionService;
        private readonly IAcadNetFactory          _netFactory;

        #region Constructor

        public ScsWpNoteInstallService(IScsValueSettingService scsValueSettingService, INoteService noteService, IWoBankCollection bankCollectionService, IAcadNetFactory netFactory)
        {
            // Each dependency is checked before any field is set, so a null argument throws and no
            // half-built instance exists.
            Guard.ThrowIf.Argument.IsNull(netFactory, nameof(netFactory));
            Guard.ThrowIf.Argument.IsNull(scsValueSettingService, nameof(scsValueSettingService));
            Guard.ThrowIf.Argument.IsNull(noteService,            nameof(noteService));
            Guard.ThrowIf.Argument.IsNull(bankCollectionService,  nameof(bankCollectionService));

            _scsValueSettingService = scsValueSettingService;
            _noteService             = noteService;
            _bankCollectionService   = bankCollectionService;
            _netFactory            = netFactory;
        }

        #endregion
    }
}
