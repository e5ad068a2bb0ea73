/*
 * Singleton kind for territorial blocks, declared a child both of systems and of territorial
 * blocks, so blocks can nest inside one another. It supplies the TerritorialBlock letter code and
 * default title.
 */
namespace Prisarix.ASU.Core.ProjectModel.Kinds;

using Prisarix.ObjectLib.ASU.Db.Kinds;
using Prisarix.ObjectLib.ASU.Db.Localization;
using Prisarix.ObjectLib.ASU.Db.Marking;

internal sealed class TerritorialBlockKind: ElementKind<TerritorialBlockKind>, IChildOf<SystemKind>, IChildOf<TerritorialBlockKind> {
  private TerritorialBlockKind() {}

  public static readonly TerritorialBlockKind Instance = new();

  public override string LetterCodeIn(AsuLetterCodes codes) {
    Guard.ThrowIf.Argument.IsNull(codes);
    return codes.TerritorialBlock;
  }

  public override AsuDbLocalizationDictionary DefaultTitle => AsuDbLocalizationDictionary.TerritorialBlock;
}
