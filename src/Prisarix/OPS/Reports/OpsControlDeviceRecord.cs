/*
 * Current-report record for a control device. It has the standby, alarm, name and count fields of
 * OpsCurrentDeviceRecordBase, plus a Supply object reference for ISupplyRecord.
 */
using Prisarix.Acad;
using Prisarix.OPS.Localization;
using Prisarix.Platform;
using Prisarix.Studio.DocCore;
using JetBrains.Annotations;

namespace Prisarix.OPS.Reports
{
  [DocSubPattern(SchemaName = "CurrentTablePattern", Text = OpsCoreLocalizationDictionary.СтруктураОтчета)]
  [OpsCurrentTable(Text = OpsCoreLocalizationDictionary.ЗаписьДляППКИлиСУ)]
  [UsedImplicitly(ImplicitUseTargetFlags.WithMembers)]
  public class OpsControlDeviceRecord : OpsCurrentDeviceRecordBase, ISupplyRecord
  {
    public IAcadObject Supply { get; set; }
  }
}
