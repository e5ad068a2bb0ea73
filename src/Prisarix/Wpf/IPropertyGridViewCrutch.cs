/*
 * Pairs a settable Name with a settable FirstColumnWidth held as a double.
 */
namespace Prisarix.Wpf;

public interface IPropertyGridViewCrutch
{
  string Name { get; set; }

  double FirstColumnWidth { get; set; }
}
