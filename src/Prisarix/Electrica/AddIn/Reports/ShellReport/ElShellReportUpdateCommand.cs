/*
 * Regenerates the distribution-board report. The root document gets one child document per board,
 * each listing that board's feeders, and the root gets a summary of the feeders of all boards.
 * DoImpl discards the old children, loads a fresh net, groups and calculates it, then takes the
 * boards from GetShells. GetShells skips sub-boards and repeated labels and sorts the rest. For
 * each board, CreateChild makes and attaches a child, FillDocument fills its report and adds its
 * feeders to the shared list, and the child is saved beside the root file. The root report is
 * built last, once that list holds the feeders of every board.
 */
using System.Collections.Generic;
using System.IO;
using Prisarix.Acad.Net;
using Prisarix.CAE;
using Prisarix.CAE.Report._Common;
using Prisarix.Electrica.AddIn.Localization;
using Prisarix.Electrica.Reports.ShellReport;
using Prisarix.ObjectLib.WireCommon.CaeFider.Model;
using static Prisarix.OS;
using Prisarix.Platform.Localization;
using Prisarix.Platform.PlatformIfaces;
using static Prisarix.Studio.CollectionUtills;
using Prisarix.Studio.DocCore;
using Prisarix.Studio.Solution;
using Prisarix.Studio.Tree;
using Prisarix.Acad;
using IO = Prisarix.Utils.IO;

namespace Prisarix.Electrica.AddIn.Reports.ShellReport
{
    /// <summary>
    /// Команда к отчету схемы распределения электроэнергии на вводно-распределительных устройствах шкафах (ШР, ЩР, РУ).
    /// </summary>
    public sealed class ElShellReportUpdateCommand<T> : DocReportCommand<T> where T : ElShellReportBase
    {
        #region Поля

        /// <summary>
        /// Сервис объединения сетей в группы
        /// </summary>
        private readonly IElGroupBuilder _groupNetBuilderService;

        /// <summary>
        /// Калькулятор для расчета сети
        /// </summary>
        private readonly IElNetCalculator _elNetCalculator;

        /// <summary>
        /// Creates a new net on each run of DoImpl.
        /// </summary>
        private readonly IAcadNetFactory _netFactory;

        #endregion

        protected override bool OnlyForRootDocument => true;

        #region Конструкторы

        public ElShellReportUpdateCommand(ICaeApplication caeApplication, IMessageBox messageBoxOutput,
            IElGroupBuilder groupBuilder, IElNetCalculator netCalculator, IDocReportSettingsService docReportSettings,
            IAcadNetFactory netFactory)
            : base(caeApplication, messageBoxOutput, docReportSettings)
        {
            Guard.ThrowIf.Argument.IsNull(netFactory, nameof(netFactory));
            Guard.ThrowIf.Argument.IsNull(groupBuilder, nameof(groupBuilder));
            Guard.ThrowIf.Argument.IsNull(netCalculator, nameof(netCalculator));
            _groupNetBuilderService = groupBuilder;
            _elNetCalculator = netCalculator;
            _netFactory = netFactory;
        }

        #endregion

        #region Методы

        /// <summary>
        /// Выполнить действие команды
        /// </summary>
        public override void DoImpl()
        {
            // A document whose parent is a document is a child board report. Only the root
            // rebuilds the set, so a child returns at once.
            if (DocumentObject.Document.Parent is IDocument)
            {
                return;
            }
            // The root's path is read first. Child files are placed in its directory with its
            // extension.
            var filePath = DocumentObject.Document.Path;
            var rootDoc = DocumentObject;
            var docType = CaeApplication.Studio.DocTypes[typeof(T)];
            // Closes and removes the existing children before new ones are made, so a rerun
            // replaces the old board documents instead of adding to them.
            CloseAllDocument(DocumentObject.Document);
            rootDoc.Document.Children.Clear();
            //Формирум дочернии документы, добавляем их в коллекцию item'ов царя и заполняем параметрами шкафов
            var acadNet = _netFactory.NewNet();
            // Load, grouping and calculation run in this order, so the calculation works on the
            // grouped net and the boards are read after both.
            acadNet.Load(false, null);
            _groupNetBuilderService.BuildNetGroups(acadNet);
            _elNetCalculator.CalculateAcadNet(acadNet);
            var shells = GetShells(acadNet);

            // формирование дополнительного отчета по фидерам всех щитов
            var allFiders = new List<ICaeFider>();
            foreach (var shell in shells)
            {
                var document = CreateChild(docType, rootDoc.Document, rootDoc);
                // The board label, made into a valid file name, names the child. For example, a
                // root at dir/Boards.ext and a board labelled A1 give dir/A1.ext.
                var fileName = IO.IO.GetValidFileName(shell.Label);
                var childDocumentPath =
                    PathCombiner.Combine(Path.GetDirectoryName(filePath), fileName + Path.GetExtension(filePath));
                // The report is filled before SaveAs, so the saved file contains the board's
                // feeders. The display text is set to the file name afterwards.
                FillDocument(document, shell, allFiders);
                document.SaveAs(childDocumentPath);
                document.Text = fileName;
            }

            // By this point allFiders holds the feeders of every filled board, in sorted board
            // order, so the root summary follows the same order as the children.
            rootDoc.Report = new DocBuilder(null).BuildDocument(allFiders, GetPattern(), DocumentTypeName);
            rootDoc.OnChange();
        }

        /// <summary>
        /// Заполняет дочерний документ шкафа
        /// </summary>
        private void FillDocument(IDocument report, IFidersShell shell, List<ICaeFider> allFiders)
        {
            // If the child's object is not a T, the child stays empty and its feeders are left out
            // of the root summary too.
            var docObject = report.Object as T;
            if (docObject == null)
            {
                return;
            }

            var fiders = shell.AllFiders;
            allFiders.AddRange(fiders);
            docObject.Report = new DocBuilder(null).BuildDocument(fiders, GetPattern(), DocumentTypeName);
        }

        /// <summary>
        /// Создает дочерний документ
        /// </summary>
        private IDocument CreateChild(IItemType type, IItemComposite document, ReportDocument rootDoc)
        {
            // The document is created and initialised before it is added to the parent. The child
            // then takes the root's ConfigItem, so every board document shares the root's
            // configuration.
            var doc = (IDocument)type.Create();
            doc.Create(); //Создаем документ что бы для него прошли все необходимые инициализации
            document.Children.Add(doc);
            ((ReportDocument)doc.Object).ConfigItem = rootDoc.ConfigItem;
            return doc;
        }

        /// <summary>
        /// Получает коллекцию шкафов для отчета, отсортированную с помощью ShellComparer;
        /// </summary>
        private IEnumerable<IShell> GetShells(IAcadNet net)
        {
            // Collects the top-level boards. For a repeated label, the first board in node order
            // is kept and the later ones are skipped. A repeated label is checked with a linear
            // search of the labels seen so far.
            var shells = new List<IShell>();
            var hasDublicateShells = false;
            var shellLabels = new List<string>();
            foreach (var item in net.Nodes)
            {
                if (item is not IShell shell
                    || shell.IsSubBoard)
                {
                    continue;
                }

                if (shellLabels.Contains(shell.Label))
                {
                    hasDublicateShells = true;
                    continue;
                }

                shellLabels.Add(shell.Label);
                shells.Add(shell);
            }

            if (hasDublicateShells)
            {
                // Shows one warning after the loop, however many duplicates were skipped.
                MessageBoxOutput.Show(LocalizationManagerExtension.GetLocalizedString(
                    ElectricaAddInLocalizationDictionary.ВПроектеЕстьШкафыССовпадающимиИменами_ДанныеШкафыБудутИгнорированы),
                    PlatformLocalizationDictionary.Внимание, MessageBoxButton.OK, MessageBoxImage.Warning);
            }

            // Sorting happens after filtering. The resulting order sets the order in which
            // children are created and feeders are added to the summary.
            shells.InsertionSort(new ShellComparer());
            return shells;
        }

        #endregion
    }
}
