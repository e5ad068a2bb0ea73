/*
 * Lets an object hand back its associated IElFider.
 */
using Prisarix.ObjectLib.ESN.Equipment.Fiders;

namespace Prisarix.ObjectLib.ESN.Equipment.Consumer
{
    public interface IGetFider
    {
        IElFider GetFider();
    }
}
