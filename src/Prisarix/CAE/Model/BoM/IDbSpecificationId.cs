/*
 * Contract with a single read-only string property, SpecificationId.
 */
namespace Prisarix.CAE.Model.BoM {
  public interface IDbSpecificationId {
    string SpecificationId { get; }
  }
}
