/*
 * Device creator that can also add a section to a switch at an integer position.
 */
using Prisarix.CAE;

namespace Prisarix.Electrica
{
    public interface ISwitchCreator : IDeviceCreator
    {
        void AddSection(ElSwitch elSwitch, int i);
    }
}
