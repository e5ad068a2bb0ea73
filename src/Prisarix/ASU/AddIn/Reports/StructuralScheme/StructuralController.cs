/*
 * Pairs a controller part, which must not be null, with the parts of the modules on its system
 * bus, keeping both as given.
 */
using System.Collections.Immutable;

namespace Prisarix.ASU.AddIn.Reports.StructuralScheme;

/// <summary>Контроллер и его системная шина.</summary>
public sealed class StructuralController
{
  public StructuralController(StructuralPart controller, ImmutableArray<StructuralPart> modules)
  {
    Guard.ThrowIf.Argument.IsNull(controller);
    Controller = controller;
    Modules = modules;
  }

  public StructuralPart Controller { get; }

  /// <summary>Модули системной шины.</summary>
  public ImmutableArray<StructuralPart> Modules { get; }
}
