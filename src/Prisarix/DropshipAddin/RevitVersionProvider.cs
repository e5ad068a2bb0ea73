/*
 * Supplies the fixed Revit version string stored by DropshipApplication at startup.
 */
namespace Prisarix.DropshipAddin
{
    internal static class RevitVersionProvider
    {
        internal static string Version
        {
            get { return "2025"; }
        }
    }
}
