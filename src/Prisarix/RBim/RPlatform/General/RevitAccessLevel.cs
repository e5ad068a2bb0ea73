/*
 * Schema read and write access levels; the values number 0, 1 and 2 in order.
 */
namespace Prisarix.RBim.RPlatform.General
{
    public enum RevitAccessLevel
    {
        Public,
        Vendor,
        Application
    }
}
