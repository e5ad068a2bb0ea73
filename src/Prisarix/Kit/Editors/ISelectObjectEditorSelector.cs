/*
 * Declares a single parameterless call that yields a selected object.
 */
namespace Prisarix.Kit.Editors 
{
  public interface ISelectObjectEditorSelector 
  {
    object Select();
  }
}
