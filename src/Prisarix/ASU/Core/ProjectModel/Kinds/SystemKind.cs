/*
 * Singleton kind for systems, declared a child of the project root. It supplies the System letter
 * code and default title, and holds kinds that declare IChildOf of SystemKind.
 */
namespace Prisarix.ASU.Core.ProjectModel.Kinds;

using Prisarix.ObjectLib.ASU.Db.Kinds;
using Prisarix.ObjectLib.ASU.Db.Localization;
using Prisarix.ObjectLib.ASU.Db.Marking;

internal sealed class SystemKind: ElementKind<SystemKind>, IChildOf<ProjectRootKind> {
  private SystemKind() {}

  public static readonly SystemKind Instance = new();

  public override string LetterCodeIn(AsuLetterCodes codes) {
    Guard.ThrowIf.Argument.IsNull(codes);
    return codes.System;
  }

  public override AsuDbLocalizationDictionary DefaultTitle => AsuDbLocalizationDictionary.System;
}
