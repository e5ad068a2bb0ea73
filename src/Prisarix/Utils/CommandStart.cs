using System;

namespace Prisarix.Utils
{
  ///<summary>
  /// Класс предназначен для ограничения области покрывающей команду на EndCommand
  /// Пример использывания класса
  /// 
  /// void func1()
  /// {
  ///   using ( var commandStart = new CommandStart("Имя команды"))
  ///   {  
  ///      ...some code...
  ///   
  ///      commandStart.EndCommand();
  ///   
  ///      ...some code (не попадающий в diagnostics)...
  ///   } 
  /// }
  ///</summary>
  public sealed class CommandStart : IDisposable
  {
    private bool _disposed;
    public string CommandName { get; }

    /// <summary>
    /// Starts the diagnostics in the constructor, so the command is measured from creation.
    /// </summary>
    public CommandStart(string commandName)
    {
      CommandName = commandName;
      DiagnosticsService.StartCommand(CommandName);
    }

    /// <summary>
    /// Idempotent: an explicit EndCommand followed by Dispose ends the command only once, and code
    /// after the explicit call is not measured.
    /// </summary>
    public void EndCommand()
    {
      if (_disposed)
      {
        return;
      }
      DiagnosticsService.EndCommand(CommandName);
      _disposed = true;
    }

    void IDisposable.Dispose()
    {
      EndCommand();
    }
  }
}
