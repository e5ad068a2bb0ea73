/*
 * Empty base class that every BaseTable row type must derive from.
 */
namespace Prisarix.CAE.Model.TableService {
  public class BaseRecord {
  }
}
