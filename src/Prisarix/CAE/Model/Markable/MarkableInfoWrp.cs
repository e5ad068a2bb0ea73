/*
 * MarkableInfo whose Mask getter returns RealInfo's mask instead of its own.
 */
namespace Prisarix.CAE.Model.Markable {
  public sealed class MarkableInfoWrp : MarkableInfo {
    public MarkableInfo RealInfo { private get; set; }

    public override string Mask => RealInfo.Mask;
  }
}
