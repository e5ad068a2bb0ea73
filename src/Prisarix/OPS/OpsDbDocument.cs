/*
 * Declares the database document type and binds OpsDbSerializer and OpsDbCreator to it through
 * DocumentAttribute. User and Visible are both false. The base DataBaseDocument is given the
 * assembly that declares DbOpsDevice as its database assembly.
 */
using System.Reflection;
using Prisarix.Data;
using Prisarix.Data.Localization;
using Prisarix.OPS.AddIn.Localization;
using Prisarix.OPS.Db.DbTables.BaseItems;
using Prisarix.Studio.Attributes;

namespace Prisarix.OPS;

[DocumentAttribute(
    Name = "СКС",
    Category = DataBaseLocalizationDictionary.Проекты_и_документы,
    Icon = AddIn.Images.scsdb,
    FileExt = new[] { "xml" },
    Description = OpsAddinLocalizationDictionary.БазаДанных_ОПС_,
    Serializer = typeof(OpsDbSerializer),
    Creator = typeof(OpsDbCreator),
    User = false,
    Visible = false)]
public class OpsDbDocument : DataBaseDocument
{
    #region Методы (других разделов)

    // Returns the assembly of DbOpsDevice, so any table type the base class looks for must be
    // declared in that assembly.
    protected override Assembly DataBaseAssembly => typeof(DbOpsDevice).Assembly;

    #endregion
}
