/*
 * Device record for the current table; it only adds its own caption to the inherited fields.
 */
using Prisarix.OPS.Localization;
using JetBrains.Annotations;

namespace Prisarix.OPS.Reports
{
  [OpsCurrentTable(Text = OpsCoreLocalizationDictionary.ЗаписьТаблицыОтчетаТоков_приборы_)]
  [UsedImplicitly(ImplicitUseTargetFlags.WithMembers)]
  public class OpsCurrentDeviceRecord : OpsCurrentDeviceRecordBase
  {   
  }
}
