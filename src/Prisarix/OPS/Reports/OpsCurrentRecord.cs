/*
 * Empty base type shared by the current-report records.
 */
using JetBrains.Annotations;

namespace Prisarix.OPS.Reports
{
  [UsedImplicitly(ImplicitUseTargetFlags.WithMembers)]
  public class OpsCurrentRecord
  {


  }
}
