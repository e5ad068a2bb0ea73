/*
 * Draws the list table into the current drawing from a document object. CreateDoc loads the
 * config, then gathers rows through a data provider. It then brings up the CAD window so the user
 * can pick an insertion point, and checks that the header template file exists. Finally, the table
 * drawer renders the rows through a filler built from them. The method stops silently when there
 * are no rows or the point pick fails. It shows an error box when the template file is missing or
 * drawing fails.
 */
using System;
using System.Collections.Generic;
using System.IO;

using Prisarix.Acad;
using Prisarix.Acad.Interop.NativeComponent;
using Prisarix.Acad.Net;
using Prisarix.CAE.MarkService;
using Prisarix.CAE.Localization;
using Prisarix.CAE.Report.ModelSpaceTables;
using Prisarix.CAE.Report.UgoList;
using Prisarix.Studio;
using Prisarix.Utils;

using Prisarix.Platform.PlatformIfaces;
using Prisarix.Studio.Tree;
using Prisarix.Platform.Localization;

namespace Prisarix.CAE.Report.Ugo
{
    [Component]
    internal sealed class UgoListCreator : IUgoRegisterCreator
    {
        /// <summary>
        /// Names of the header and row entries that are passed, with the template file, to the
        /// table drawer.
        /// </summary>
        private const string Header = "DOC_UGO_LIST_HEADER";
        private const string Row = "DOC_UGO_LIST_ROW";

        private readonly IEngProjectService _engProjectService;
        private readonly IScaledSelectionService _acadServicesScaledSelection;
        private readonly ICaeMarkableService _caeMarkableService;
        private readonly IWoBankCollection _bankCollectionService;
        private readonly IAcadNetFactory _netFactory;
        private readonly IModelSpaceTableDrawer _tableDrawer;
        private readonly IAcadReportService _acadServicesReportService;
        /// <summary>
        /// Factory that builds a row filler bound to a given row list; each CreateDoc call makes a
        /// fresh filler.
        /// </summary>
        private readonly Func<IReadOnlyList<UgoDataRow>, IUgoListRowFiller> _rowFillerCreator;
        private readonly IRecordComparer _ugoRecordComparer;

        public UgoListCreator(IEngProjectService engProjectService,
            IScaledSelectionService acadServicesScaledSelection,
            ICaeMarkableService caeMarkableService,
            IWoBankCollection bankCollectionService,
            IAcadNetFactory netFactory,
            IAcadReportService acadServicesReportService,
            IModelSpaceTableDrawer tableDrawer,
            Func<IReadOnlyList<UgoDataRow>, IUgoListRowFiller> rowFillerCreator,
            IRecordComparer ugoRecordComparer)
        {
            Guard.ThrowIf.Argument.IsNull(acadServicesReportService, nameof(acadServicesReportService));
            Guard.ThrowIf.Argument.IsNull(tableDrawer, nameof(tableDrawer));
            Guard.ThrowIf.Argument.IsNull(rowFillerCreator, nameof(rowFillerCreator));
            Guard.ThrowIf.Argument.IsNull(caeMarkableService, nameof(caeMarkableService));
            Guard.ThrowIf.Argument.IsNull(bankCollectionService, nameof(bankCollectionService));
            Guard.ThrowIf.Argument.IsNull(netFactory, nameof(netFactory));
            Guard.ThrowIf.Argument.IsNull(engProjectService, nameof(engProjectService));
            Guard.ThrowIf.Argument.IsNull(acadServicesScaledSelection, nameof(acadServicesScaledSelection));
            Guard.ThrowIf.Argument.IsNull(ugoRecordComparer, "ugoRecordComparer");

            _engProjectService = engProjectService;
            _acadServicesScaledSelection = acadServicesScaledSelection;
            _caeMarkableService = caeMarkableService;
            _bankCollectionService = bankCollectionService;
            _netFactory = netFactory;
            _tableDrawer = tableDrawer;
            _rowFillerCreator = rowFillerCreator;
            _ugoRecordComparer = ugoRecordComparer;
            _acadServicesReportService = acadServicesReportService;
        }

        public void CreateDoc(Prisarix.CAE.UgoList documentObject)
        {
            documentObject.LoadConfig();

            // A new data provider is built per call from the injected services and the shared
            // record comparer.
            var dataProvider = new UgoListDataProvider(_caeMarkableService, _bankCollectionService, _netFactory, _ugoRecordComparer);
            var records = dataProvider.PrepareData(documentObject);

            // With no rows, nothing is drawn and the user is never prompted for a point.
            if (records.Count == 0)
                return;

            // The CAD window is activated before the point prompt so the pick happens in the
            // drawing.
            _engProjectService.ActivateCadWindow();

            var tablePos = default(Prisarix.Utils.Point3d.Point3d);
            // Any result other than OK, such as a cancelled pick, ends the command with nothing
            // drawn.
            if (_acadServicesScaledSelection.SelectUserPoint(out tablePos,
                    $"\n{CaeProjectLocalizationDictionary.УкажитеТочкуВставкиСхемы.GetLocalizedString()}") != ErrCode.OK)
            {
                return;
            }

            var tableHeaderFilePath = documentObject.GetBlockFileName();

            // A missing header template triggers an error naming the path and stops the command
            // before drawing.
            if (!File.Exists(tableHeaderFilePath))
            {
                System.Windows.MessageBox.Show(
                    string.Format(CaeProjectLocalizationDictionary.НеНайденФайл__0__.GetLocalizedString(),
                        tableHeaderFilePath),
                    PlatformLocalizationDictionary.Ошибка.GetLocalizedString(),System.Windows.MessageBoxButton.OK,System.Windows.MessageBoxImage.Error);
                return;
            }

            // The filler is bound to the same rows whose count goes into TemplateInformation, so
            // row slots and filled data match.
            var filler = _rowFillerCreator.Invoke(records);
            var doc = _acadServicesReportService.CurDocument();
            // A false result from Draw is reported to the user as a damaged template file.
            if (!_tableDrawer.Draw(tablePos, doc, new TemplateInformation(records.Count,
                2, tableHeaderFilePath, Row, Header), filler))
            {
                System.Windows.MessageBox.Show(CaeProjectLocalizationDictionary.ФайлШаблонаПоврежден_.GetLocalizedString(),
                     PlatformLocalizationDictionary.Ошибка.GetLocalizedString(),System.Windows.MessageBoxButton.OK,System.Windows.MessageBoxImage.Error);
            }
        }
    }
}
