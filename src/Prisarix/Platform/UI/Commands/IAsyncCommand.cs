/*
 * Extends ICommand with an awaitable ExecuteAsync taking the command parameter.
 */
namespace Prisarix.Platform.UI.Commands;

using System.Threading.Tasks;
using System.Windows.Input;

public interface IAsyncCommand : ICommand
{
  Task ExecuteAsync(object parameter);
}
