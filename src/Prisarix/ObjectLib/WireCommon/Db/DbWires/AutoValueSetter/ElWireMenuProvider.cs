/*
 * Adds one context-menu entry that fills the selected wires' parameters from reference data. The
 * actual filling is handed to an IAutoValueWireSetService, which is resolved once in the
 * constructor and reused for every click. GetItems offers the entry only when at least one
 * selected object is an ElWire whose wire mark is in the POWER category. The click handler then
 * passes the whole selection list to the service, including any items that are not power wires.
 */
using Prisarix.Data;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Platform.Localization;
using Prisarix.Studio.Utils;
using Prisarix.Utils;
using System.Collections.Generic;
using System.Linq;

namespace Prisarix.ObjectLib.WireCommon.Db.DbWires.AutoValueSetter
{    
    public sealed class ElWireMenuProvider : IDataTypeContextMenu
    {
        private readonly IAutoValueWireSetService _autoValueWireSetService;

        public ElWireMenuProvider()
        {
            _autoValueWireSetService = CwPlatform.ResolveNotNull<IAutoValueWireSetService>();
        }

        List<DataTypeContextMenuItem> IDataTypeContextMenu.GetItems(List<IDataObject> dataObjects)
        {
            var result = new List<DataTypeContextMenuItem>();
            // A null list skips the power-wire test, so the entry is still offered. An empty list
            // contains no power wire, so it yields no items.
            if ((dataObjects != null)&&(!dataObjects.Any(IsPowerWire)))
            {
                return result;
            }

            var resultItem = new DataTypeContextMenuItem("_setParamsFromReferenceData",
                                                         LocalizationManagerExtension.GetLocalizedString(WireCommonLocalizationDictionary.ЗадатьПараметрыИзСправочныхДанных),
                                                         AutoSetWireData)
            {
                Image = Prisarix.Platform.Images.Unknown
            };
            result.Add(resultItem);
            return result;
        }

        private bool IsPowerWire(IDataObject dataObj)
        {
            // An object that is not an ElWire, or whose WireMark is null, makes the chain produce
            // null, which is not equal to POWER.
            return ((dataObj.Object as ElWire)?.WireMark?.WireCategory == DbWireCategory.POWER);
        }

        private void AutoSetWireData(List<IDataObject> objects)
        {
            _autoValueWireSetService.SetValuesToWire(objects);
        }
    }
}
