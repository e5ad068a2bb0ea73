using System.Threading;

namespace Prisarix.Electrica.Calc.LightCalcPM
{
  /// <summary>
  /// Монотонный счетчик прогресса, безопасный к параллельному увеличению между потоками.
  /// </summary>
  internal sealed class ConcurrentProgressCounter
  {
    private int _value;

    /// <summary>
    /// Volatile.Read lets another thread see the latest value written by Increment.
    /// </summary>
    public int Value => Volatile.Read(ref _value);

    /// <summary>
    /// Returns the value after the increment.
    /// </summary>
    public int Increment()
    {
      return Interlocked.Increment(ref _value);
    }
  }
}
