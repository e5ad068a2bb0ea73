using System.Collections.Generic;
using Prisarix.Acad;

namespace Prisarix.CAE
{
    /// <summary>
    /// Both methods can return more than one master, so callers should handle an empty list or
    /// several entries.
    /// </summary>
    public interface IMasterDeviceConnectingResolver
    {
        //Получение списка мастеров, который подходит для слейва, слейв подходит под мастера. Учитывается возможность замены и люк в дне Кабекфола.
        List<IAcadMasterSlaveObject> ResolveMasterSlaveObjectOnAdd(IAcadMasterSlaveObject master, IAcadMasterSlaveObject slave);

        //Получение списка мастеров, из которого можно удалить устройство линком. Учитывается возможность замены используемого объекта и люком в дне Кабельного Канала.
        List<IAcadMasterSlaveObject> ResolveMasterSlaveObjectOnRem(IAcadMasterSlaveObject master, IAcadMasterSlaveObject slave);
    }
}
