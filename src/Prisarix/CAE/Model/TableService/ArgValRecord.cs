/*
 * Table row pairing one argument with its value, as public fields.
 */
namespace Prisarix.CAE.Model.TableService {
  public class ArgValRecord<TA,TV> : BaseRecord {
    public TA Argument;
    public TV ArgValue;
  }
}
