/*
 * Returns the name of the property selected for Ai fider names.
 */
namespace Prisarix.ObjectLib.ESN.Equipment.Boards
{
    public interface IAiFiderNamePropertySelector
    {
        string SelectAiFiderNamePrp();
    }
}
