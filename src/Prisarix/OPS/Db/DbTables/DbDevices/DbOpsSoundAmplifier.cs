using Prisarix.Data;
using Prisarix.OPS.Db.DbTables.BaseItems;
using Prisarix.OPS.Localization;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;
using Prisarix.Studio.Reflection;
using System.Collections.Generic;
using Prisarix.OPS.Db.Interfaces;

namespace Prisarix.OPS.Db.DbTables.DbDevices;

/// <summary>
/// Catalogue record of a sound amplifier that feeds voice notifiers.
/// </summary>
[DataType(Name = "DbOpsSoundAmplifier", Text = ObjectLibOpsLocalizationDictionary.SoundAmplifier)]
[ItemSerializable]
public class DbOpsSoundAmplifier : DbOpsDevice, IShellable
{
    /// <summary>
    /// The empty record of this table, shared by every instance; DbEmptyObjectManager sets it.
    /// </summary>
    public static IDbObject EmptyObjRef { get; private set; }

    public override void SetEmptyObject(IDbObject emptyObject) => EmptyObjRef = emptyObject;
}
