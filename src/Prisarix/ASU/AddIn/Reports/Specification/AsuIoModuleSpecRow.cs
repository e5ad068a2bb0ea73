/*
 * Specification row for an I/O module: the shared device row typed to DbAsuIoModule, whose empty
 * reference is DbAsuIoModule.EmptyObjRef.
 */
using Prisarix.CAE.Model.BoM.Spec;
using Prisarix.ObjectLib.ASU.Db.Catalog.Devices;
using Prisarix.ObjectLib.ASU.Db.Localization;

namespace Prisarix.ASU.AddIn.Reports.Specification;

/// <summary>
/// Строка спецификации модуля ввода-вывода.
/// </summary>
[SpecTable(Text = AsuDbLocalizationDictionary.IoModule, Category = PlatformLocalizationDictionary.Block)]
public sealed class AsuIoModuleSpecRow : AsuDeviceSpecRow<DbAsuIoModule>
{
    protected override Data.IDbObject EmptyRow => DbAsuIoModule.EmptyObjRef;
}
