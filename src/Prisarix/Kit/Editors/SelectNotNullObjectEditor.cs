namespace Prisarix.Kit.Editors 
{
  /// <summary>
  /// Modal property editor for a property that must never be cleared: the selector picks the new
  /// value, and a cancelled (null) selection keeps the old value, as in
  /// <see cref="SelectObjectEditor{TSelector}"/>.
  /// </summary>
  /// <typeparam name="TSelector">The selector that asks the user.</typeparam>
  public class SelectNotNullObjectEditor<TSelector> : SelectObjectEditor<TSelector>
    where TSelector : ISelectObjectEditorSelector
  {
  }
}
