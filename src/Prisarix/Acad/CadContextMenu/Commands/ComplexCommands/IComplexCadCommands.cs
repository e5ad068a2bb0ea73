using Prisarix.Acad.CadCommand;

namespace Prisarix.Acad.CadContextMenu.Commands.ComplexCommands
{
  /// <summary>
  /// A context menu command that rotates the selected complex objects.
  /// </summary>
  public interface IComplexRotateCadCommandBase : ICadCommand
  {
  }

  /// <summary>
  /// Rotates the selected complex objects about the Z axis.
  /// </summary>
  public interface IComplexRotateZCadCommand : IComplexRotateCadCommandBase
  {
  }

  /// <summary>
  /// Locks the grips of the selected complex objects (single grip mode).
  /// </summary>
  public interface ILockComplexCadCommand : IComplexCadCommandBase
  {
  }

  /// <summary>
  /// Unlocks the grips of the selected complex objects.
  /// </summary>
  public interface IUnlockComplexCadCommand : IComplexCadCommandBase
  {
  }
}
