/*
 * Dialog service for picking a marking mask for a type.
 */
namespace Prisarix.CAE.UI.Markable {
  public interface ISelectMarkableMaskService {
    object Select(System.Type type, string mask);
    bool IsShowDialogResultOk(System.Type type, ref string mask);
  }
}
