/*
 * Regenerates the per-sheet child documents of a root UgoList. The command closes and removes the
 * existing children, loads the bank, and gets the project's sheet names and indexes. It then
 * groups the bank objects of each report type by sheet and database id. For each sheet that
 * collected at least one type bucket, it creates a child UgoList, sets the child's config PaperId
 * and saves it beside the root document under the sheet's name. LoadData must fill the dictionary
 * before CreateDocs reads it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Prisarix.Acad;
using Prisarix.Acad.Interop.NativeComponent;
using Prisarix.Acad.Net;
using Prisarix.CAE.Model.BoM;
using Prisarix.CAE.Report._Common;
using Prisarix.Platform.PlatformIfaces;
using Prisarix.Studio.Solution;
using Prisarix.Studio.Tree;

namespace Prisarix.CAE.Report.Ugo
{
    using UgoList = Prisarix.CAE.UgoList;

    public sealed class UgoListUpdateCmd : DocReportCommand<UgoList>
    {
        private readonly IWoBankCollection _bankCollectionService;
        private readonly IEngProjectService _engProjectService;
        private readonly IAcadNetFactory _netFactory;
        /// <summary>
        /// Set in DoImpl from the root document path and read by CreateDocs to place each child
        /// file; null until DoImpl reaches that assignment.
        /// </summary>
        private string _docPath;

        public UgoListUpdateCmd(ICaeApplication caeApplication, IMessageBox messageBoxOutput,
            IWoBankCollection bankCollectionService, IEngProjectService engProjectService,
            IDocReportSettingsService docReportSettings, IAcadNetFactory netFactory)
            : base(caeApplication, messageBoxOutput, docReportSettings)
        {
            Guard.ThrowIf.Argument.IsNull(netFactory, nameof(netFactory));
            
            Guard.ThrowIf.Argument.IsNull(bankCollectionService, nameof(bankCollectionService));
            Guard.ThrowIf.Argument.IsNull(engProjectService, nameof(engProjectService));

            _bankCollectionService = bankCollectionService;
            _engProjectService = engProjectService;
            _netFactory = netFactory;
        }

        protected override bool CheckReportPattern() => true;

        protected override bool OnlyForRootDocument => true;

        /// <summary>
        /// Creates the item from its type, initialises it with Create and attaches it to the
        /// parent's children. The cast throws if the item is not an IDocument.
        /// </summary>
        private IDocument CreateChild(IItemType type, IItemComposite document)
        {
            var child = (IDocument)type.Create();
            child.Create();
            document.Children.Add(child);
            return child;
        }

        public override void DoImpl()
        {
            // Only a document without a document parent is processed, so running the command on a
            // generated child does nothing.
            if (DocumentObject.Document.Parent is IDocument) return;

            var papersDictionary = new Dictionary<int, PaperData>();

            var docObject = DocumentObject;
            // Children are closed and then removed before any sheet data is read, so each run
            // rebuilds them from scratch.
            CloseAllDocument(DocumentObject.Document);
            docObject.Document.Children.Clear();

            _bankCollectionService.LoadBank();
            _engProjectService.GetPaperList(out var names, out var indexes);
            // Indexes and names are paired by position, so empty or unequal arrays stop the run.
            // At this point the root has already lost its children.
            if (indexes.Length == 0 || names.Length == 0 || indexes.Length != names.Length)
                return;

            var indexNameDic = new Dictionary<int, string>();
            
            for (var i = 0; i < indexes.Length; i++)
            {
                // Dictionary.Add throws on a repeated sheet index, for example indexes {3, 3};
                // papersDictionary.Add below would do the same.
                indexNameDic.Add(indexes[i], Path.GetFileNameWithoutExtension(names[i]));
            }
            
            papersDictionary.Clear();
            _docPath = DocumentObject.Document.Path;
            foreach (var index in indexes)
            {
                papersDictionary.Add(index, new PaperData());
            }

            // The root's config gets PaperId -1, while each child gets its own sheet index in
            // CreateDocs.
            if (docObject.ConfigItem is UgoListConfigItem config)
                config.PaperId = -1;

            LoadData(papersDictionary);
            CreateDocs(indexNameDic, papersDictionary, docObject);

            DocumentObject.OnChange();
        }

        private void CreateDocs(IDictionary<int, string> indexNameDic,
            IDictionary<int, PaperData> papersDictionary, ISetDocument rootDocument)
        {
            var docType = CaeApplication.Studio.DocTypes[typeof(UgoList)];
            foreach (var p in papersDictionary)
            {
                // Sheets with no type buckets get no child document.
                if (p.Value.Dic.Count == 0)
                    continue;

                var document = CreateChild(docType, rootDocument.Document);

                // If the created object is not an UgoList, the child stays attached to the root
                // but is neither configured nor saved.
                if (document.Object is not UgoList obj) continue;

                // The lookup always succeeds because both dictionaries were keyed from the same
                // indexes. For example, root "dir\list.ext" with sheet name "Sheet1" gives
                // "dir\Sheet1.ext".
                var path = Path.GetDirectoryName(_docPath) + "\\" + indexNameDic[p.Key] +
                           Path.GetExtension(_docPath);
                obj.OnChange();

                if (obj.ConfigItem is UgoListConfigItem config)
                    config.PaperId = p.Key;

                document.SaveAs(path);
                document.Text = Path.GetFileNameWithoutExtension(path);
            }
        }

        private sealed class PaperData
        {
            /// <summary>
            /// For one sheet, maps each report type key to the objects of that type.
            /// </summary>
            public Dictionary<int, TypeObjects> Dic { get; } = new();
        }

        private sealed class TypeObjects
        {
            /// <summary>
            /// Keyed by database id, so each object is stored at most once per type and sheet.
            /// </summary>
            public IDictionary<int, IAcadObject> Objects { get; } = new Dictionary<int, IAcadObject>();
        }

        private void LoadData(IDictionary<int, PaperData> papersDictionary)
        {
            var net = _netFactory.NewNet();

            // Each report type is fetched from the bank separately, and its ids are opened in one
            // shared net.
            foreach (var types in UgoList.ReportTypes)
            {
                _bankCollectionService.GetBankColl(out var ids, types);

                foreach (var acId in ids)
                {
                    // Ids that do not open as an AcadNode, or whose AcId is null, are skipped.
                    if (net.OpenObject(acId) is not AcadNode node)
                        continue;

                    if (node.AcId.IsNull)
                        continue;
                    // Objects on a sheet index not returned by GetPaperList are skipped.
                    if (!papersDictionary.TryGetValue(node.AcId.paperId, out var paperData) || paperData == null) 
                        continue;

                    // The type bucket is created before the specification check below. A sheet
                    // whose nodes all fail that check still counts as non-empty in CreateDocs.
                    if (!paperData.Dic.TryGetValue(types, out var obj))
                    {
                        obj = new TypeObjects();
                        paperData.Dic.Add(types, obj);
                    }

                    // Non-specification nodes and repeated database ids are skipped, so the first
                    // node seen for an id is the one kept.
                    if (node is not IDbSpecificationObject dbObject 
                        || obj.Objects.ContainsKey(dbObject.DbId)) 
                        continue;
                    
                    obj.Objects.Add(dbObject.DbId, node);
                }
            }
        }
    }
}
