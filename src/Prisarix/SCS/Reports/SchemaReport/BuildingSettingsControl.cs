/*
 * Shows building settings as a tree beside a property grid. Create stores the document's
 * SchemaBuildingSettings, marks it dirty and rebuilds the tree from its BuildingItem. Selecting a
 * Post shows the post itself, while selecting a wrapped drawing object shows the object freshly
 * reopened, or nothing if it is gone.
 */
using System.ComponentModel;
using System.Windows.Forms;
using Studio.Kit;
using Prisarix.Acad.Net;
using Prisarix.Studio.Solution;
using Prisarix.Utils;
using System;
using Prisarix.Studio;
using Prisarix.Studio.Attributes;

namespace Prisarix.SCS.Reports.SchemaReport
{
    [ToolboxItem(false)]
    [View(Name = "Scheme view")]
    public sealed partial class BuildingSettingsControl : UserControl, IView
    {
        public BuildingSettingsControl()
        {
            InitializeComponent();
        }

        public IDocument? Document { get; private set; }

        public Control Control => this;

        #region IView

        void IView.Create(IDocument document)
        {
            Document = document;

            _schemaSet = Document.Object as SchemaBuildingSettings;
            _schemaSet!.IsDirty = true;

            // With no building item, the tree keeps whatever it showed before.
            if (_schemaSet?.BuildingItem is null)
                return;

            _treeControl.ClearTree();
            _treeControl.AddRoot(_schemaSet.BuildingItem);
            _treeControl.ExpandAll();
        }


        void IView.OnActivate()
        {
            _schemaSet!.IsDirty = true; //выводим свойства при активации

        }

        void IView.Update()
        {
        }
        #endregion


        private void TreeControl_SelectedItemChanged(object? sender, EventArgs e)
        {
            var o = _treeControl.SelectedItem;

            // A Post is never an AcadObjWrp, so at most one branch applies; other items leave the
            // grid as it was.
            if (o is Post) _propertyGridControl.SelectObject(o);

            if (o is AcadObjWrp aow)
                _propertyGridControl.SelectObject(aow.GetObject());
        }

        private SchemaBuildingSettings? _schemaSet;
    }
}
