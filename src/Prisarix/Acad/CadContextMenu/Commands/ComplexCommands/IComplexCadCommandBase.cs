using Prisarix.Acad.CadCommand;

namespace Prisarix.Acad.CadContextMenu.Commands.ComplexCommands
{
  /// <summary>
  /// Интерфейс комплексной команды
  /// </summary>
  public interface IComplexCadCommandBase : ICadCommand
  {
    /// <summary>Признак, что работает в режиме одного захвата (Grips)</summary>
    bool IsSingleGripMode { get; }
  }
}
