/*
 * Wraps a database object of type DbScsGcAccessoryUnit as a row for SCS accessory spec tables. The
 * attributes map the class to that database type and register it in both spec table kinds. Db
 * exposes the stored reference cast to that type, and ToString builds the localized caption from
 * the database name and the spec count.
 */
using System.Diagnostics.CodeAnalysis;
using Prisarix.Acad;
using Prisarix.Cad;
using Prisarix.CAE.Model;
using Prisarix.CAE.Model.BoM.Spec;
using Prisarix.Data;
using Prisarix.Extensions;
using Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.TrayCanal.DbAccessories;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Platform.Localization;
using Prisarix.Studio.Reflection;

namespace Prisarix.SCS.DbObjects
{
    [DbMapType(typeof(DbScsGcAccessoryUnit))]
    [SpecTable(Text = WireCommonLocalizationDictionary.CaseSCSAccessory, Category = WireCommonLocalizationDictionary.CaseScsForm003)]
    [SpecTableSb(Text = WireCommonLocalizationDictionary.CaseSCSAccessory, Category = WireCommonLocalizationDictionary.CaseScsForm003)]
    public sealed class ScsGcAccessoryUnit : AcadDbData
    {

        public ScsGcAccessoryUnit(IAcadNet net) : base(net)
        {
        }
                       
        [SpecField(Text = PlatformLocalizationDictionary.CaseName)]
        public DbScsGcAccessoryUnit Db => DbRef as DbScsGcAccessoryUnit;

        protected override IDbObject EmptyDbRef()
        => DbScsGcAccessoryUnit.EmptyObjRef;
        
        public override string ToString()
        => string.Format(WireCommonLocalizationDictionary.CaseEmptySchema.GetLocalizedString(), Db.DbName, SpecCount.ToInvariantString());

    }
}
