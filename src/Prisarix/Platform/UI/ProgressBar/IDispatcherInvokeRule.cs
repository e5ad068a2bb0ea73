/*
 * Takes an old value, a new value and a WPF Dispatcher, and returns nothing.
 */
namespace Prisarix.Platform.UI.ProgressBar;

using System.Windows.Threading;

public interface IDispatcherInvokeRule
{
  void InvokeIfNeed(double oldValue, double newValue, Dispatcher dispatcher);
}
