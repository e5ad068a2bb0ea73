/*
 * Singleton kind for functional subsystems, declared a child of ElementKind. Its letter code and
 * default title come from the supplied codes and the localization dictionary.
 */
namespace Prisarix.ASU.Core.ProjectModel.Kinds;

using Prisarix.ObjectLib.ASU.Db.Kinds;
using Prisarix.ObjectLib.ASU.Db.Localization;
using Prisarix.ObjectLib.ASU.Db.Marking;

internal sealed class FunctionalSubsystemKind: ElementKind<FunctionalSubsystemKind>, IChildOf<ElementKind> {
  /// <summary>
  /// The private constructor keeps Instance as the only object of this kind.
  /// </summary>
  private FunctionalSubsystemKind() {}

  public static readonly FunctionalSubsystemKind Instance = new();

  public override string LetterCodeIn(AsuLetterCodes codes) {
    Guard.ThrowIf.Argument.IsNull(codes);
    return codes.FunctionalSubsystem;
  }

  public override AsuDbLocalizationDictionary DefaultTitle => AsuDbLocalizationDictionary.FunctionalSubsystem;
}
