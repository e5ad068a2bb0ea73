using Prisarix.Acad;
using Prisarix.Acad.Ifaces;
using Prisarix.Acad.Interop.NativeComponent;
using Prisarix.Acad.Net;
using Prisarix.Utils;
using Point3d = Prisarix.Utils.Point3d.Point3d;
using Prisarix.Studio.NoteCore;
using System.Linq;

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

        /// <summary>
        /// Puts a note on every workplace of the current paper with the note pattern the user
        /// picks for workplaces. Each note is set off from its workplace by the WpNoteShift of the
        /// SCS settings along both plan axes; a workplace without a known position leaves the note
        /// where the note service puts it. Nothing is placed when the user picks no pattern.
        /// </summary>
        public void InstallWpNotes()
        {
            INotePatternItem pattern = _noteService.UserSelect(typeof(ScsWorkPlace));
            if (pattern == null)
                return;

            _bankCollectionService.GetCurrentPaperObjects(out GlobalId[] ids, (int)ScsDevices.WorkPlace);
            if (ids == null || ids.Length == 0)
                return;

            var net = _netFactory.NewNet();
            double shift = _scsValueSettingService.WpNoteShift;
            foreach (var workPlace in ids.Select(net.OpenObject).OfType<ScsWorkPlace>())
            {
                Point3d? position = workPlace.IsPosition
                    ? workPlace.AreaPosition + new Point3d(shift, shift, 0)
                    : null;
                _noteService.MakeNote(workPlace, pattern, position);
            }
        }
    }
}
