/*
 * Socket-block panel whose category is simply its series and whose empty object is kept in one
 * static reference shared by all instances.
 */
using Prisarix.Data.UI;
using Prisarix.Data;
using Prisarix.Studio.Reflection;
using Prisarix.ObjectLib.SCS.Db.Localization;

namespace Prisarix.ObjectLib.SCS.Db.DbPanels;

/// <summary>
/// Панель для блока роеток (СПШ).
/// </summary>
[ItemSerializable]
[DataTypeOldName (@"Панель блока розеток")]
[DataType (Name = "ScsSwitchSocketPanel", Text = ObjectLibScsLocalizationDictionary.БлокиРозеток, Category = PlatformLocalizationDictionary.КоммутационноеОборудование1, Icon = Prisarix.ObjectLib.SCS.Db.Images.connector)]
public sealed class DbScsSwitchSocketPanel : DbScsSwitchPanel
{
    public override void SetEmptyObject (IDbObject emptyObject)
    {
        // Overwrites the static EmptyObjRef, so the last call wins for every instance.
        EmptyObjRef = emptyObject;
    }
    
    public override string Category
    {
        get => DbSeries;
        set {}
    }

    public static IDbObject EmptyObjRef { get; private set; }
}
