/*
 * Specification row for an ElDbComplex record. Db casts DbRef to that type, and EmptyDbRef
 * supplies ElDbComplex.EmptyObjRef. ToString fills the localized name-and-count template, while
 * CountType gives the localized unit text followed by a period.
 */
using Prisarix.Acad;
using Prisarix.CAE.Model.BoM.Spec;
using Prisarix.Data;
using Prisarix.Extensions;
using Prisarix.ObjectLib.ESN.Db.DbImpl;
using Prisarix.ObjectLib.ESN.Db.Localization;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;
using Prisarix.SCS;
using System;
using Prisarix.Data.Localization;

namespace Prisarix.Electrica
{
  [DbMapType(typeof(ElDbComplex))]
  [SpecTable(Text = ElsLocalizationDictionary.Complex, Category = ElsLocalizationDictionary.SpecTables)]
  public sealed class ElComplexSp : AcadDbData, ISpecEquipCountProvider
  {
    public ElComplexSp(IAcadNet net) : base(net) { }
    [SpecField(Text = PlatformLocalizationDictionary.Type)]
    public ElDbComplex Db => DbRef as ElDbComplex;
    protected override IDbObject EmptyDbRef() => ElDbComplex.EmptyObjRef;
    /// <summary>
    /// Db is dereferenced directly, and SpecCount goes through ToInvariantString before it is
    /// inserted next to the record name.
    /// </summary>
    public override string ToString() => string.Format(LocalizationManager.GetLocalizedString(WireCommonLocalizationDictionary.SpecNameAndCount), Db.Name, SpecCount.ToInvariantString());
    public string CountType => EnumManager.GetStringValue(typeof(ElComplexSp), LocalizationManager.GetLocalizedString(DataBaseLocalizationDictionary.Full)) + ".";
  }
}
