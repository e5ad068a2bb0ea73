/*
 * Converts each commutator panel record in an archive into a new controller record, then removes
 * the panel. For each panel it creates a controller object, fills it through CopyFields, saves it
 * and removes the panel. It then records the pair of panel and controller DbIds in the static map
 * of DbScsCommutatorPanelIdMap, which stays filled after Convert returns.
 */
using System.Collections.Generic;
using Prisarix.Data;
using Prisarix.OPS.Db.DbTables.DbDevices;
using Prisarix.Reflection;

namespace Prisarix.ObjectLib.SCS.Db.DbPanels;

/// <summary>
/// Конвертер коммутационной панели в КУ при обновлении архива
/// </summary>
internal sealed class DbScsCommutatorPanelConverter : IDbConverter
{
    #region IDbConverter

    public void Convert (IDataTypedSource dataTypedSource)
    {
        Guard.ThrowIf.Argument.IsNull (dataTypedSource, nameof (dataTypedSource));
        // The early return comes before the map is cleared, so an empty source leaves pairs from
        // an earlier run in place.
        if (dataTypedSource.DataObjects.Count == 0)
            return;  // в архиве нет объектов, следовательно и конвертировать нечего

        // Cleared here so the map holds only pairs from the current run.
        DbScsCommutatorPanelIdMap.PanelToControllerDbIdMap.Clear ();
        var opsControllerSource = dataTypedSource.DataSource.DataTypedSources [typeof (DbOpsController)];
        // Iterates over a copy because RemoveDataObject below changes DataObjects, the collection
        // that would otherwise be enumerated.
        foreach (var dataObject in new List<IDataObject> (dataTypedSource.DataObjects))
        {
            // Null entries and objects of other types are left untouched.
            if (dataObject?.Object is not DbScsCommutatorPanel panel) continue;
            var dataObjectController = opsControllerSource.AddNewDataObject ();
            var controller = (DbOpsController)dataObjectController.Object;
            CopyFields (panel, controller);
            dataObjectController.SaveObject (controller);
            dataTypedSource.RemoveDataObject (dataObject);
            // A repeated panel DbId overwrites the earlier pair, so only the last controller
            // created for it is kept.
            DbScsCommutatorPanelIdMap.PanelToControllerDbIdMap [panel.DbId] = controller.DbId;
        }    
    }

    private static void CopyFields (DbScsCommutatorPanel panel, DbOpsController controller)
    {
        // Device type is mapped rather than copied. The other fields carry over one to one, with
        // Code, Width, Height and Depth going to the Db-prefixed controller fields.
        controller.DbControllerType = MapDeviceType (panel.DeviceType);
        controller.DbOtherControllerType = panel.DbOtherControllerType;
        controller.DbName = panel.DbName;
        controller.DbSeries = panel.DbSeries;
        controller.DbDescription = panel.DbDescription;
        controller.DbSpecDescription = panel.DbSpecDescription;
        controller.DbClassificatorCode = panel.DbClassificatorCode;
        controller.DbDocument = panel.DbDocument;
        controller.Manufacturer = panel.Manufacturer;
        controller.Url = panel.Url;
        controller.DbGraphicRef = panel.DbGraphicRef;
        controller.Mass = panel.Mass;
        controller.DbImageRef = panel.DbImageRef;
        controller.InletCountIn = panel.InletCountIn;
        controller.SlotSize = panel.SlotSize;
        controller.BlockFileName = panel.BlockFileName;
        controller.BlockName = panel.BlockName;
        controller.BackBlockFileName = panel.BackBlockFileName;
        controller.BackBlockName = panel.BackBlockName;
        controller.UnitMatrixStrData = panel.UnitMatrixStrData;
        controller.EtmCode = panel.EtmCode;
        controller.DbCode = panel.Code;
        controller.DbWidth = panel.Width;
        controller.DbHeight = panel.Height;
        controller.DbDepth = panel.Depth;
        controller.InstallationType = panel.InstallationType;
    }
    
    // @LINK Prisarix.OPS.Db.Enums.OpsControllerTypeEnum
    private static Prisarix.OPS.Db.Enums.OpsControllerTypeEnum MapDeviceType (ActiveDeviceType deviceType)
    {
        // Commutator becomes Switch, Server stays Server, and every other device type falls to
        // Bsp.
        return deviceType switch
        {
            ActiveDeviceType.Commutator => Prisarix.OPS.Db.Enums.OpsControllerTypeEnum.Switch,
            ActiveDeviceType.Server => Prisarix.OPS.Db.Enums.OpsControllerTypeEnum.Server,
            _ => Prisarix.OPS.Db.Enums.OpsControllerTypeEnum.Bsp
        };
    }

    public int PriorityLevel => 1;

    #endregion
}
