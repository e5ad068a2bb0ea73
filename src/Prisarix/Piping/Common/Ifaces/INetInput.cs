/*
 * Names a network input and raises property-change notifications.
 */
using System.ComponentModel;

namespace Prisarix.Piping.Common.Ifaces
{
    public interface INetInput : INotifyPropertyChanged
    {
        string InputName { get; }
    }
}
