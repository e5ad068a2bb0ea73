/*
 * Command that rebuilds the current-consumption report for the root document from a freshly loaded
 * net. DoImpl returns early for a document nested under another document, records the root path
 * and calls CloseAllDocument before regenerating. The service then computes supply information for
 * each device, and that dictionary becomes the child provider of the root pattern. One child
 * report is created and saved beside the root file for each reserve power supply. The root report
 * is rebuilt from all supply records and OnChange is raised. File-not-found and argument
 * exceptions are shown in an error box instead of propagating.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Prisarix.Acad;
using Prisarix.Acad.Net;
using Prisarix.CAE;
using Prisarix.CAE.Report._Common;
using Prisarix.Common.Guard;
using Prisarix.OPS.Interfaces.OpsDeviceShells;
using Prisarix.OPS.Reports;
using Prisarix.Platform.Localization;
using Prisarix.Platform.PlatformIfaces;
using Prisarix.Studio.DocCore;
using Prisarix.Studio.Solution;
using Prisarix.Studio.Tree;
using Prisarix.Utils.IO;
using static Prisarix.OPS.AddIn.Localization.OpsAddinLocalizationDictionary;

namespace Prisarix.OPS.AddIn.Reports.Current;

public sealed class OpsCurrentUpdateCmd : DocReportCommand<OpsCurrentReport>
{
    private readonly IOpsCurrentService _opsCurrentService;
    private readonly IAcadNetFactory _netFactory;
    /// <summary>
    /// Path of the root document, captured in DoImpl. CreateChildReport uses its directory and
    /// extension to place each child file next to the root file.
    /// </summary>
    private string _docPath = string.Empty;

    public OpsCurrentUpdateCmd(ICaeApplication caeApplication, IMessageBox messageBoxOutput,
        IOpsCurrentService opsCurrentService, IDocReportSettingsService docReportSettings, IAcadNetFactory netFactory)
        : base(caeApplication, messageBoxOutput, docReportSettings)
    {
        Guard.ThrowIf.Argument.IsNull(netFactory, nameof(netFactory));
        Guard.ThrowIf.Argument.IsNull(opsCurrentService, nameof(opsCurrentService));
        _opsCurrentService = opsCurrentService;
        _netFactory = netFactory;
    }

    protected override bool OnlyForRootDocument => true;

    public override void DoImpl()
    {
        if (DocumentObject.Document.Parent is IDocument)
        {
            return;
        }

        _docPath = DocumentObject.Document.Path;
        OpsCurrentReport rootReport = DocumentObject;
        try
        {
            FillChildren(rootReport);
        }
        catch (FileNotFoundException ex)
        {
            MessageBoxOutput.Show(ex.Message,
                PlatformLocalizationDictionary.Ошибка,
                MessageBoxButton.OK, MessageBoxImage.Error);
        }
        catch (ArgumentException ex)
        {
            MessageBoxOutput.Show(ex.Message,
                PlatformLocalizationDictionary.Ошибка,
                MessageBoxButton.OK, MessageBoxImage.Error);
        }
    }

    private void FillChildren(ReportDocument rootReport)
    {
        var type = CaeApplication.Studio.DocTypes[typeof(OpsCurrentReport)];
        CloseAllDocument(DocumentObject.Document);

        CreateReport(type, rootReport);
    }

    private void CreateReport(IItemType type, ReportDocument rootReport)
    {
        // Existing child documents are discarded, so every run starts from an empty child list.
        rootReport.Document.Children.Clear();

        var allRecords = new List<OpsCurrentRecord>();
        var supplyNames = new List<string>();
        IDocBuilder docBuilder = new DocBuilder();
        var net = _netFactory.NewNet();
        net.Load();
        var deviceSupplyInfos = _opsCurrentService.CalculateCurrents(net);
        // The provider receives the whole dictionary, including entries that are not reserve power
        // supplies, because rows for nested control devices also look up their own entries there.
        rootReport.Report.Pattern.DocSchema.ChildProvider = new SupplyChildrenProvider(deviceSupplyInfos);
        foreach (var supplyInfo in deviceSupplyInfos)
        {
            if (supplyInfo.Key is not IOpsReservePowerSupply supply)
            {
                continue;
            }

            // supplyNames is shared across iterations, so each child gets a distinct name.
            var records = CreateChildReport(docBuilder, type, supply, supplyNames, rootReport);
            allRecords.AddRange(records);
        }

        rootReport.Report = docBuilder
            .BuildDocument(allRecords, GetPattern(), DocumentTypeName);
        rootReport.OnChange();
    }

    private List<OpsCurrentRecord> CreateChildReport(IDocBuilder builder, IItemType type, IOpsReservePowerSupply supply,
        ICollection<string> supplyNames, ReportDocument rootReport)
    {
        var doc = CreateChild(type, rootReport.Document, rootReport);
        var records = new List<OpsCurrentRecord>();
        if (doc.Object is not OpsCurrentReport report)
        {
            return records;
        }

        // The unique name is made valid as a file name before it is used both in the saved path
        // and as the document text.
        var supplyName = IO.GetValidFileName(GetSupplyName(supply, supplyNames));
        var path = string.Format(_0__РИП_1__2_.GetLocalizedString(), Path.GetDirectoryName(_docPath), supplyName, Path.GetExtension(_docPath));

        // Each child report is built from a single supply record. The same list is returned, so
        // the root report collects one record per supply.
        records.Add(new OpsSupplyRecord(supply));

        report.Report = builder
            .BuildDocument(records, GetPattern(), DocumentTypeName);

        doc.SaveAs(path);
        doc.Text = supplyName;
        return records;
    }

    private string GetSupplyName(IAcadObject supply, ICollection<string> supplyNames)
    {
        var supplyName = supply.TitleName;
        var counter = 0;
        // Appends (1), (2) and so on to the title until the name is unused. For example, with "A"
        // and "A(1)" already taken, counter reaches 2 and "A(2)" is recorded and returned.
        while (supplyNames.Contains(supplyName) && counter++ < int.MaxValue)
        {
            supplyName = $"{supply.TitleName}({counter})";
        }

        supplyNames.Add(supplyName);
        return supplyName;
    }

    private IDocument CreateChild(IItemType type, IItemComposite document, ReportDocument rootReport)
    {
        // The new document is created and added under the parent before the root report's
        // configuration item is copied onto it.
        var doc = (IDocument)type.Create();
        doc.Create();
        document.Children.Add(doc);
        ((ReportDocument)doc.Object).ConfigItem = rootReport.ConfigItem;
        return doc;
    }
}
