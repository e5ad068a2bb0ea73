/*
 * Adds a property grid button for vertical trace objects. The button lets the user pick a pipe
 * record from the database and bind it to every vertical pipe part under the selected traces.
 * GetToolStripItems decides whether to offer the button by looking only at the first selected
 * object. The button's Click handler, ChangeVerticalPipe, then applies the chosen record to every
 * TbVerticalTraceObject in the event's object list. The database proxy it uses is resolved once,
 * in the constructor.
 */
using System.Collections.Generic;
using System.Linq;
using Prisarix.Acad;
using Prisarix.CAE.Db.DatabaseProxyComponent;
using Prisarix.Piping.Common.Localization;
using Prisarix.Piping.Common.Pipes;
using Prisarix.Platform.Localization;
using Prisarix.Studio.Forms;
using Prisarix.Utils;
using Prisarix.WS.DbObjects;

namespace Prisarix.Piping.Common.Base {
    public sealed class TbDevicePipeMenu : IPropertyGridMenuProvider {
        public TbDevicePipeMenu() {
            // Resolved from the platform container once per menu instance and reused on every
            // click of the button.
            _databaseProxyComponent = CwPlatform.ResolveNotNull<IDatabaseProxyComponent>();
        }

        public List<PropertyGridButtonCommandItem> GetToolStripItems(List<object> objs) {
            List<PropertyGridButtonCommandItem> propertyGridButtonCommandItems = new List<PropertyGridButtonCommandItem>();
            // Only objs[0] is tested, so objs must hold at least one item. A mixed selection whose
            // first item is a vertical trace still gets the button, and the handler later skips
            // the other objects.
            if (!(objs[0] is TbVerticalTraceObject)) {
                return propertyGridButtonCommandItems;
            }
            PropertyGridButtonCommandItem changeVerticalPipeItem = new PropertyGridButtonCommandItem("_setTubesToTbVerticalPipeDevices", PipingCommonLocalizationDictionary.ПривязкаКБДПодводящихУчастковТруб.GetLocalizedString(), Images.TubeYellow);
            changeVerticalPipeItem.Click += ChangeVerticalPipe;
            propertyGridButtonCommandItems.Add(changeVerticalPipeItem);
            return propertyGridButtonCommandItems;
        }

        private void ChangeVerticalPipe(object sender, PropertyGridButtonEventArg propertyGridButtonEventArg) {
            // The user picks a single DbPipe record, and its Id is written to every part below. A
            // null result leaves all parts unchanged.
            var selectDataObject = _databaseProxyComponent.SelectDataObject(typeof(DbPipe));
            if (selectDataObject == null) {
                return;
            }
            foreach (var item in propertyGridButtonEventArg.Objects.OfType<TbVerticalTraceObject>()) {
                // The search is recursive, so nested vertical pipe parts are rebound too. Modify
                // is called on each part right after its DbId changes.
                foreach (var pipePart in ((AcadObject)item).GetChildrenRecursively<TbVerticalPipePart>()) {
                    pipePart.DbId = selectDataObject.Id;
                    ((AcadObject)pipePart).Modify();
                }
            }
        }

        private readonly IDatabaseProxyComponent _databaseProxyComponent;
    }
}
