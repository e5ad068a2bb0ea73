/*
 * Shows a property page through a single call that takes no arguments and returns nothing.
 */
namespace Prisarix.ObjectLib.WireCommon.Canals.Canal;

public interface IScsCanalPropertyPageProvider
{
    void ShowPropertyPage();
}
