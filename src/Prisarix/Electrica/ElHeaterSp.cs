/*
 * Specification row for an ElDbHeater record. Db casts DbRef to that type, and EmptyDbRef supplies
 * ElDbHeater.EmptyObjRef. ToString fills the localized name-and-count template, while CountType
 * gives the localized unit text followed by a period.
 */
using Prisarix.Acad;
using Prisarix.CAE.Model.BoM.Spec;
using Prisarix.Data;
using Prisarix.Extensions;
using Prisarix.ObjectLib.ESN.Db.DbImpl;
using Prisarix.ObjectLib.ESN.Db.Localization;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Platform.Localization;
using Prisarix.SCS;
using System;
using Prisarix.Data.Localization;
using Prisarix.Reflection;

namespace Prisarix.Electrica
{
  [DbMapType(typeof(ElDbHeater))]
  [SpecTable(Text = ElsLocalizationDictionary.Heater, Category = ElsLocalizationDictionary.SpecTables)]
  public sealed class ElHeaterSp : AcadDbData, ISpecEquipCountProvider
  {
    public ElHeaterSp(IAcadNet net) : base(net) { }
    [SpecField(Text = PlatformLocalizationDictionary.Type)]
    public ElDbHeater Db => DbRef as ElDbHeater;
    protected override IDbObject EmptyDbRef() => ElDbHeater.EmptyObjRef;
    /// <summary>
    /// SpecCount is formatted with ToInvariantString and placed after Db.Name in the template.
    /// </summary>
    public override string ToString()
        => string.Format(LocalizationManager.GetLocalizedString(WireCommonLocalizationDictionary.SpecNameAndCount), Db.Name, SpecCount.ToInvariantString());
    public string CountType => EnumManager.GetStringValue(typeof(ElHeaterSp), LocalizationManager.GetLocalizedString(DataBaseLocalizationDictionary.Full)) + ".";
  }
}
