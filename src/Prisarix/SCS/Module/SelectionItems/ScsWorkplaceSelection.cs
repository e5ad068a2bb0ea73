/*
 * Lets the user pick a workplace type from the database and opens the property grid for every
 * drawn workplace of that type. Select builds a tree whose root holds one WorkPlace node per kit
 * in WorkPlaceDbList and shows it as a dialog. If a node was chosen, it loads a fresh net and
 * collects the ids of all ScsWorkPlace objects whose DbId equals that node's. The nested WorkPlace
 * node carries only the DbId and display name of its record.
 */
using System.Linq;
using Prisarix.Acad;
using Prisarix.Acad.Net;
using Prisarix.CAE;
using Prisarix.CAE.Localization;
using Prisarix.CAE.Module.SelectionPropPageService;
using Prisarix.Data;
using Prisarix.ObjectLib.SCS.Db;
using Prisarix.ObjectLib.SCS.Db.DbWp;
using Prisarix.ObjectLib.SCS.WorkPlaces;
using Prisarix.Platform.FormExtension;
using Prisarix.Platform.Localization;
using Prisarix.SCS.Localization;
using Prisarix.SCS.Selection;
using Prisarix.Studio.Tree;
using Prisarix.Utils;
using DbWpImages = Prisarix.ObjectLib.SCS.Db.Images;

namespace Prisarix.SCS.Module.SelectionItems
{
    [Component]
    public sealed class ScsWorkplaceSelection : CaeSelectionItem, ICaeSelectionForSelectionPropPageService
    {
        private readonly IScsWorkPlaceService _scsWorkPlaceService;
        private readonly IPropertyGridService _propertyGridService;
        private readonly IDialogStack _formStack;
        private readonly IAcadNetFactory _netFactory;

        /// <summary>
        /// Image of the root node that lists the work place types.
        /// </summary>
        private static readonly System.Enum WorkPlaceImageType = DbWpImages.ТипРабочегоМеста;

        #region Constructor

        public ScsWorkplaceSelection(IScsWorkPlaceService scsWorkPlaceService, IPropertyGridService propertyGridService, IDialogStack formStack, IAcadNetFactory netFactory)
        {
            Guard.ThrowIf.Argument.IsNull(netFactory, nameof(netFactory));
            Guard.ThrowIf.Argument.IsNull(scsWorkPlaceService, nameof(scsWorkPlaceService));
            Guard.ThrowIf.Argument.IsNull(propertyGridService, nameof(propertyGridService));
            Guard.ThrowIf.Argument.IsNull(formStack, nameof(formStack));

            _scsWorkPlaceService = scsWorkPlaceService;
            _propertyGridService  = propertyGridService;
            _formStack          = formStack;
            _netFactory      = netFactory;
            Text               = ScsCoreLocalizationDictionary.ВыборРабочихМест.GetLocalizedString();
        }

        #endregion

        public sealed override void Select()
        {
            // The root node and every child node use the same workplace-type image.
            ItemCompositeSingleImage mainNode   = new ItemCompositeSingleImage(WorkPlaceImageType) { Text = CaeProjectLocalizationDictionary.Объекты.GetLocalizedString() };

            foreach (ScsWorkPlaceDbKit wp in _scsWorkPlaceService.WorkPlaceDbList)
            {
                mainNode.Children.Add(new WorkPlace(wp));
            }

            WorkPlace selectedWorkPlace;
            // The chosen node is read inside the using block, before the form is disposed.
            using (ScsSelectionForm<WorkPlace> selectForm = new ScsSelectionForm<WorkPlace>())
            {
                selectForm.SetData(mainNode);
                selectForm.ShowDialogOnOwner(_formStack);
                selectedWorkPlace = selectForm.SelectedObject;
            }
            // With no selected node the method ends before any net is created or loaded.
            if (selectedWorkPlace == null)
                return;

            IAcadNet acadNet = _netFactory.NewNet();
            acadNet.Load();
            // Matching is by DbId alone, so every drawn workplace built from the chosen record is
            // included; three placed workplaces of one type give three ids.
            GlobalId[] gIds = acadNet.Nodes.OfType<ScsWorkPlace>()
                .Where(wp => wp.DbId == selectedWorkPlace.DbId)
                .Select(wp => wp.AcId).ToArray();

            // When no placed workplace uses the chosen type, the property grid is not opened and
            // no message is shown.
            if (gIds.Length > 0)
                _propertyGridService.ShowPropertyGrid(gIds);
        }

        private sealed class WorkPlace : ItemCompositeSingleImage
        {
            public int DbId { get; }

            /// <summary>
            /// Accepts any IDbObject and keeps only its DbId, for matching in Select, and its
            /// DbName, as the node text.
            /// </summary>
            public WorkPlace(IDbObject wp) : base(DbWpImages.ТипРабочегоМеста)
            {
                DbId = wp.DbId;
                Text = wp.DbName;
            }
        }
    }
}
