/*
 * Gathers the network's distribution shells and phone crosses from the object bank, auto-connects
 * each shell, then clears and fills every phone cross with one shared ScsCrossFillerService before
 * saving modified model objects. Interactive commands let the user pick one object, which is
 * connected as a shell and refilled as a workplace cross, whichever it turns out to be, under a
 * wait cursor. Workplace filling goes through ScsCrossWpFillerService's static entry point, so
 * each call starts from fresh cursor state. Panel group connection is handed to
 * ScsAutoConnectPanelsService once Initialize registers this instance with the shell panel
 * manager.
 */
using System.Collections.Generic;
using System.Linq;
using Prisarix.Acad;
using Prisarix.Acad.Interop.NativeComponent;
using Prisarix.Acad.Net;
using Prisarix.CAE.Localization;
using Prisarix.Platform.Localization;
using Prisarix.ModuleBase;
using Prisarix.Platform;
using Prisarix.Studio;
using Prisarix.Utils;

namespace Prisarix.SCS
{
    /// <summary>
    /// Entry point for network-wide shell and cross filling. It also registers itself as the group
    /// connector of the shell panel manager.
    /// </summary>
    [Component]
    public sealed class ScsShellFillerService : CwComponent, IShellGroupConnector, IAutoCrossConnector, IAutoShellConnector, IScsShellFillerService
    {
        private readonly IScaledSelectionService _scaledSelectionService;
        private readonly IWoBankCollection _bankCollectionService;
        private readonly ICursor _cursor;
        private readonly IAcadNetFactory _netFactory;

        public ScsShellFillerService(IScaledSelectionService scaledSelectionService, IWoBankCollection bankCollectionService, ICursor cursor, IAcadNetFactory netFactory)
        {
            // Each dependency is checked for null before any field is set, so a partly built
            // service is never stored.
            Guard.ThrowIf.Argument.IsNull(netFactory, nameof(netFactory));
            Guard.ThrowIf.Argument.IsNull(cursor, "cursor");
            Guard.ThrowIf.Argument.IsNull(scaledSelectionService, "scaledSelectionService");
            Guard.ThrowIf.Argument.IsNull(bankCollectionService, "bankCollectionService");

            _scaledSelectionService = scaledSelectionService;
            _bankCollectionService = bankCollectionService;
            _cursor = cursor;
            _netFactory = netFactory;
        }

        public override void Initialize()
        {
            ScsShellPanelManager.SetGroupConnenctor(this);
        }

        public void FillNetShells(IAcadNet net)
        {
            var distrList = GetDistrList(net);
            var phoneCrossList = GetPhoneCrossList(net);

            // Sorting before filling makes the assignment of pairs and cord numbers repeatable.
            distrList.InsertionSort(new ScsShellSort());
            phoneCrossList.InsertionSort(new ScsShellSort());

            // Distribution shells are connected before the crosses are filled, because the cross
            // filler reads the cords on panel ports.
            foreach (ScsShellDistr distr in distrList)
            {
                ScsAutoConnectShellService.DefaultAutoConnectShell(distr);
            }

            // With no phone crosses the filler is not created, but modified objects are still
            // saved below.
            if (phoneCrossList.Count > 0)
            {
                // A new filler on each call means cord numbering restarts at 1 for every
                // FillNetShells run.
                var service = new ScsCrossFillerService();
                // One filler serves all crosses, so cord numbers run across the whole network.
                service.ClearCrosses(phoneCrossList);

                foreach (ScsPhoneCross cross in phoneCrossList)
                {
                    service.FillCross(cross);
                }
            }

            // One save covers whatever the shell connection and cross filling steps changed in
            // this net.
            net.ModelObjects.SaveMeModifiedObjects();
        }

        public void AutoConnectShell()
        {
            var gid = _scaledSelectionService.SelectWo("\n" + LocalizationManagerExtension.GetLocalizedString<CaeProjectLocalizationDictionary>(CaeProjectLocalizationDictionary.ВыберитеНаПланеПоКоторомуНеобходимоПровестиПодключениеКВертикаливрежиме1ШтЭт_ЗаменаШтурНаDistr));
            // A null id means nothing was picked, so the command ends before opening a net or
            // changing the cursor.
            if (gid.IsNull)
                return;
            // A fresh net is opened for this command, and both casts below read the picked object
            // from it.
            var net = _netFactory.NewNet();
            var distr = net.OpenObject(gid) as ScsShellDistr;
            // The cursor handle is disposed at the end of the block, also when connecting throws.
            using (_cursor.SetCursor(Cursors.WaitCursor))
            {
                if (distr != null)
                {
                    AutoConnectShell(distr); 
                }

                // The same selected object is tried as a workplace cross, which handles both kinds
                // in one command.
                var crossWp = net.OpenObject(gid) as ScsPhoneCrossWp;
                if (crossWp != null)
                {
                    AutoConnectCrossWp(crossWp, true);
                }

                net.ModelObjects.SaveMeModifiedObjects();
            }
        }

        public void AutoConnectShell(ScsShellDistr shell)
        {
            ScsAutoConnectShellService.DefaultAutoConnectShell(shell);
        }

        public void AutoConnectCrossCmd(ScsBaseCross cross)
        {
        }

        public void AutoConnectCrossWp(ScsBaseCross cross, bool doRedistribute)
        {
            // With doRedistribute true, the filler empties each profile and re-registers each
            // port's first pair as a slave of its profile.
            ScsCrossWpFillerService.FillCrossWp(cross as ScsPhoneCrossWp, doRedistribute);

            // Modified objects of the net are saved first, then the cross itself.
            cross.Net.ModelObjects.SaveMeModifiedObjects();
            cross.Save();
        }

        public void AutoConnectCrossWpCmd(ScsBaseCross cross)
        {
            // The command form always redistributes.
            AutoConnectCrossWp(cross, true);
        }

        private List<ScsShellDistr> GetDistrList(IAcadNet net)
        {
            return GetObjects<ScsShellDistr>(net, ScsDevices.Shell);
        }

        private List<ScsPhoneCross> GetPhoneCrossList(IAcadNet net)
        {
            return GetObjects<ScsPhoneCross>(net, ScsDevices.PhoneCross);
        }

        /// <summary>
        /// Reloads the bank on every call, so each list reflects the current drawing.
        /// </summary>
        private List<T> GetObjects<T>(IAcadNet net, ScsDevices device)
        {
            _bankCollectionService.LoadBank();
            _bankCollectionService.GetBankColl(out var gIds, (int)device);
            // Ids whose opened object is not a T are dropped, so the list can be shorter than the
            // bank's id list.
            return gIds.Select(net.OpenObject).OfType<T>().ToList();
        }

        void IShellGroupConnector.AutoConnect(IEnumerable<ScsSwitchPanel> panels, List<ScsPort> ports)
        {
            // A new panels service is created per call, and the panels are copied into a list
            // before being handed over.
            new ScsAutoConnectPanelsService().AutoConnect(panels.ToList(), ports);
        }
    }
}
