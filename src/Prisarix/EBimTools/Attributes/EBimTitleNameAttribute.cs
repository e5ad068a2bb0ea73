/*
 * Attribute for classes that carries no data of its own.
 */
namespace Prisarix.EBimTools.Attributes {
  [System.AttributeUsage(System.AttributeTargets.Class)]
  public sealed class EBimTitleNameAttribute : System.Attribute {
  }
}
