/*
 * Base kinds for named tree elements. Each supplies a letter code and a default title, and the
 * generic form lets an element hold the kinds that declare IChildOf of that concrete kind.
 */
namespace Prisarix.ASU.Core.ProjectModel.Kinds;

using Prisarix.ObjectLib.ASU.Db.Kinds;
using Prisarix.ObjectLib.ASU.Db.Localization;
using Prisarix.ObjectLib.ASU.Db.Marking;

internal abstract class ElementKind: TreeKind {
  public abstract string LetterCodeIn(AsuLetterCodes codes);

  public abstract AsuDbLocalizationDictionary DefaultTitle { get; }
}

internal abstract class ElementKind<TSelf>: ElementKind where TSelf: ElementKind<TSelf> {
  public sealed override bool CanHold(TreeKind child) {
    Guard.ThrowIf.Argument.IsNull(child);
    return child is IChildOf<TSelf>;
  }
}
