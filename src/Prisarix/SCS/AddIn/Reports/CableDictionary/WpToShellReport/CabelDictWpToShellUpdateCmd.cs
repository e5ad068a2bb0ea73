/*
 * Rebuilds a cable dictionary report over the distribution shells of a freshly loaded net, and
 * writes one child document per shell. DoImpl loads the net, calls CloseAllDocument, empties the
 * report's children, and then traces and marks the net before it reads any shell. The switch-panel
 * ports of each shell become records. Each record goes both into one shared list and into a
 * per-shell list. CreateChild turns the per-shell list into a child report saved beside the parent
 * file, and the shared list becomes the main report last.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using JetBrains.Annotations;
using Prisarix.Acad;
using Prisarix.Acad.Interop.NativeComponent;
using Prisarix.Acad.Net;
using Prisarix.CAE;
using Prisarix.CAE.Module.MarkableService;
using Prisarix.CAE.Report._Common;
using Prisarix.CAE.RoomsAndFloors;
using Prisarix.Common.Guard;
using Prisarix.ObjectLib.WireCommon.ScsPanel.Panel;
using Prisarix.ObjectLib.WireCommon.ScsPanel.Shell;
using Prisarix.Platform.Localization;
using Prisarix.Platform.PlatformIfaces;
using Prisarix.SCS.AddIn.Localization;
using Prisarix.SCS.Reports;
using static Prisarix.Studio.CollectionUtills;
using Prisarix.Studio.DocCore;
using Prisarix.Studio.Solution;
using Prisarix.Studio.Tree;
using Prisarix.Utils.IO;

using IO = System.IO.Path;

namespace Prisarix.SCS.AddIn.Reports.CableDictionary.WpToShellReport;

internal sealed class CabelDictWpToShellUpdateCmd : DocReportCommand<Prisarix.SCS.Reports.CabelDictWpToShell>
{
    private readonly IScsAutoTracer _scsAutoTracer;
    private readonly IWoBankCollection _bankCollectionService;
    private readonly IAcadNetFactory _netFactory;
    private readonly IScsMarkService _scsMarkService;

    public CabelDictWpToShellUpdateCmd(ICaeApplication caeApplication, IMessageBox messageBoxOutput,
        IScsAutoTracer scsAutoTracer,
        IWoBankCollection bankCollectionService, IDocReportSettingsService docReportSettings,
        IAcadNetFactory netFactory, IScsMarkService scsMarkService)
        : base(caeApplication, messageBoxOutput, docReportSettings)
    {
        ThrowIf.Argument.IsNull(scsMarkService, nameof(scsMarkService));
        ThrowIf.Argument.IsNull(scsAutoTracer, nameof(scsAutoTracer));
        ThrowIf.Argument.IsNull(bankCollectionService, nameof(bankCollectionService));
        ThrowIf.Argument.IsNull(netFactory, nameof(netFactory));
        _scsAutoTracer = scsAutoTracer;
        _bankCollectionService = bankCollectionService;
        _netFactory = netFactory;
        _scsMarkService = scsMarkService;
    }

    public override void DoImpl()
    {
        var resultList = new List<CabelDictRecord>();
        var net = _netFactory.NewNet();
        net.Load();
        // Closing documents and emptying the children both happen before the loop that creates one
        // new child per shell.
        CloseAllDocument(DocumentObject.Document);

        ((ICollection<IItem>)((IItemComposite)DocumentObject.Document).Children).Clear();
        // Tracing and then marking run on the same net instance that GetDistrList opens shells
        // from.
        _scsAutoTracer.AutoTrace(net);
        _scsMarkService.MarkObjects(net);
        {
            var list = GetDistrList(net, _bankCollectionService);

            foreach (var shell in list)
            {
                ProcessShell(shell, resultList);
            }
        }

        // The combined list holds the records of every shell, in the sorted order from
        // GetDistrList.
        var pattern = GetPattern();
        var docBuilder = new DocBuilder(null);
        DocumentObject.Report = docBuilder.BuildDocument(resultList, pattern, DocumentTypeName);
        DocumentObject.OnChange();
    }

    /// <summary>
    /// Only switch panels are read, and other panel types are skipped. CreateChild still runs when
    /// no record was found, so a shell without switch panels gets a child with an empty report.
    /// </summary>
    private void ProcessShell(ScsShellDistr shell, ICollection<CabelDictRecord> result)
    {
        var panelList = shell.PanelList;

        var recors = new List<CabelDictRecord>();
        foreach (var switchPanel in panelList.OfType<ScsSwitchPanel>())
        {
            ProcessShellPanel(shell, switchPanel, result, recors);
        }

        CreateChild(shell, recors);
    }

    /// <summary>
    /// Builds the path from the parent's directory, a backslash, the shell title made valid as a
    /// file name, and the parent's extension. For example, a parent D:\Proj\Dict.xyz and a shell
    /// titled S1 give D:\Proj\S1.xyz. Two shells whose titles reduce to the same name get the same
    /// path.
    /// </summary>
    private void CreateChild(IAcadObject shell, IList records)
    {
        var docType = CaeApplication.Studio.DocTypes[typeof(Prisarix.SCS.Reports.CabelDictWpToShell)];
        var title = shell.TitleName.GetValidFileName();
        var child = (IDocument)CreateChild(docType, Document, DocumentObject.ConfigItem);
        var report = child.Object as Prisarix.SCS.Reports.CabelDictWpToShell;
        // On this return the child has already been created but is neither filled nor saved.
        if (report is null)
        {
            return;
        }

        var path = IO.GetDirectoryName(DocumentObject.Document.Path) + "\\" + title + IO.GetExtension(DocumentObject.Document.Path);

        var docBuilder = new DocBuilder(null);
        report.Report = docBuilder.BuildDocument(records, GetPattern(), DocumentTypeName);
        report.OnChange();

        child.SaveAs(path);
        child.Text = title;
    }

    /// <summary>
    /// The same record instance is added to both lists. A port whose type has exactly two inlet
    /// cords yields two records, for indexes 0 and 1. Any other count yields one record. Pan_To and
    /// Shell_To are always "-", and a missing room gives "-".
    /// </summary>
    private void ProcessShellPanel(AcadVerticalTraceObject shell, ScsSwitchPanel switchPanel,
        ICollection<CabelDictRecord> result, ICollection<CabelDictRecord> childResult)
    {
        var portList = switchPanel.PortList;
        var shellRoom = shell.GetContour<RoomContour>();
        foreach (var port in portList)
        {
            var room = port.Room;
            // Port_To takes entry 0 or 1 of ResultMarkData only when it has exactly two entries.
            // Any other count puts "-" on both records, and these records carry no UPairs.
            if (port.PortType.InletCordCount == 2)
            {
                // Cab_Lenght is the length text followed by a literal ",0", so a length printed as
                // 12 becomes "12,0".
                var cabelDictRecord = new CabelDictRecord
                {
                    Pos = string.Empty,
                    Cab_N = port.CordMarkFull,
                    Port_From = GetMasterPort(port, 0),
                    Pan_From = switchPanel.PanelMarking,
                    Shell_From = shell.Label,
                    Room_From = shellRoom != null ? shellRoom.RoomName : "-",
                    Port_To = port.ResultMarkData.Count == 2 ? port.ResultMarkData[0].ToString() : "-",
                    Pan_To = "-",
                    Shell_To = "-",
                    Room_To = room != null ? room.RoomName : "-",
                    Cab_Name = port.UsingCord.Db.ShortName,
                    Cab_Lenght = port.RealCabelLengthInMeters + ",0",
                    Pourpose = ScsAddinLocalizationDictionary.Гориз_.GetLocalizedString(),
                    Label = string.Empty
                };

                result.Add(cabelDictRecord);
                childResult.Add(cabelDictRecord);
                var cabelDictRecord2 = new CabelDictRecord
                {
                    Pos = string.Empty,
                    Cab_N = port.CordMarkFull,
                    Port_From = GetMasterPort(port, 1),
                    Pan_From = switchPanel.PanelMarking,
                    Shell_From = shell.Label,
                    Room_From = shellRoom != null ? shellRoom.RoomName : "-",
                    Port_To = port.ResultMarkData.Count == 2 ? port.ResultMarkData[1].ToString() : "-",
                    Pan_To = "-",
                    Shell_To = "-",
                    Room_To = room != null ? room.RoomName : "-",
                    Cab_Name = port.UsingCord.Db.ShortName,
                    Cab_Lenght = port.RealCabelLengthInMeters + ",0",
                    Pourpose = ScsAddinLocalizationDictionary.Гориз_.GetLocalizedString(),
                    Label = string.Empty
                };

                result.Add(cabelDictRecord2);
                childResult.Add(cabelDictRecord2);
            }
            else
            {
                // Here Port_From is the MasterPort property rather than the mark data, and Port_To
                // is the port name. UPairs wraps the used pairs in parentheses, so a value printed
                // as 4 becomes "(4)".
                var cabelDictRecord = new CabelDictRecord
                {
                    Pos = string.Empty,
                    Cab_N = port.CordMarkFull,
                    Port_From = port.MasterPort,
                    Pan_From = switchPanel.PanelMarking,
                    Shell_From = shell.Label,
                    Room_From = shellRoom != null ? shellRoom.RoomName : "-",
                    Port_To = port.PortName,
                    Pan_To = "-",
                    Shell_To = "-",
                    Room_To = room != null ? room.RoomName : "-",
                    Cab_Name = port.UsingCord.Db.ShortName,
                    UPairs = "(" + port.UsingPairs + ")",
                    Cab_Lenght = port.RealCabelLengthInMeters + ",0",
                    Pourpose = ScsAddinLocalizationDictionary.Гориз_.GetLocalizedString(),
                    Label = string.Empty
                };

                result.Add(cabelDictRecord);
                childResult.Add(cabelDictRecord);
            }
        }
    }

    /// <summary>
    /// Получает мастер-порт у кабеля
    /// </summary>
    /// <param name="port">Проверяемый порт</param>
    /// <param name="index">0 - провод, 1 - экран</param>
    /// <returns>Порт</returns>
    private string GetMasterPort([NotNull] IMultipleMarkObject port, int index)
    {
        // An empty string covers three cases: no MasterPort entry, no entry for the index, or a
        // null entry. A MasterPort map that is itself null throws instead.
        if (!port.MarkData.TryGetValue("MasterPort", out var masterPorts))
        {
            return string.Empty;
        }

        ThrowIf.Variable.IsNull(masterPorts, nameof(masterPorts));
        if (!masterPorts.TryGetValue(index, out var masterPort))
        {
            return string.Empty;
        }

        if (masterPort == null)
        {
            return string.Empty;
        }

        return masterPort.ToString();
    }

    #region Static

    /// <summary>
    /// Loads the bank and reads the ids it returns for 2004. Only ids that open in the net as
    /// ScsShellDistr are kept, and other ids are dropped silently. The insertion sort with
    /// ScsShellSort fixes the order of both the child documents and the main report.
    /// </summary>
    internal static List<ScsShellDistr> GetDistrList(IAcadNet net, IWoBankCollection bankCollectionService)
    {
        var list = new List<ScsShellDistr>();
        {
            bankCollectionService.LoadBank();
            bankCollectionService.GetBankColl(out var shellIds, 2004);
            foreach (var shellId in shellIds)
            {
                if (net.OpenObject(shellId) is ScsShellDistr shell)
                {
                    list.Add(shell);
                }
            }
        }
        list.InsertionSort(new ScsShellSort());
        return list;
    }

    #endregion


    protected override bool OnlyForRootDocument => true;
}
