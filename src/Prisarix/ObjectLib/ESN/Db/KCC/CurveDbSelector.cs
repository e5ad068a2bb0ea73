/*
 * Shows the curve's factor list in a modal viewer titled with the curve name, then returns the
 * curve serialized to a string as the editor's selected value.
 */
using Prisarix.Kit.Editors;
using Prisarix.Platform;
using Prisarix.Platform.FormExtension;
using Prisarix.Platform.Localization;
using Prisarix.Utils;
using Prisarix.ObjectLib.ESN.Db.DbImpl;
using Prisarix.ObjectLib.ESN.Db.Localization;
using System.Windows.Forms;

namespace Prisarix.ObjectLib.ESN.Db.KCC
{
    public class CurveDbSelector : ISelectObjectEditorSelector
    {
        private readonly DbLtKiTable _db;

        public CurveDbSelector(DbLtKiTable db)
        {
            _db = db;
        }

        public object Select()
        {
            using (var viewerForm = new KccViewerForm())
            {
                viewerForm.Text = string.Format(ElsLocalizationDictionary.КоэффициентыИспользования__0__.GetLocalizedString(), _db.Curve.CurveName);
                // Rows are shown as LtKccRecord, the viewer's record type for the curve's factor
                // list.
                viewerForm.SetData(typeof(LtKccRecord), _db.Curve.FactorList);
                viewerForm.ShowDialogOnOwner(CwPlatform.ResolveNotNull<IDialogStack>());
            }
            // Runs after the viewer is disposed and returns the same curve serialized, whatever
            // the dialog result was.
            return _db.Curve.SerializeToString();
        }
    }
}
