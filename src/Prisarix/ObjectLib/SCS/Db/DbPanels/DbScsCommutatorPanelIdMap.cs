using System.Collections.Generic;

namespace Prisarix.ObjectLib.SCS.Db.DbPanels;

/// <summary>
/// Map для привязки реферантов на КУ, при конвертации коммутационных панелей в КУ
/// </summary>
public static class DbScsCommutatorPanelIdMap
{
    /// <summary>
    /// ID старого объекта (<see cref="DbScsCommutatorPanel"/>) -> ID нового объекта (<see cref="DbOpsController"/>)
    /// </summary>
    public static readonly Dictionary<int, int> PanelToControllerDbIdMap = new();
}
