/*
 * Describes a hub's outgoing topology and its forward and return contacts, both exposed as
 * read-only strings.
 */
using Prisarix.OPS.Enums;

namespace Prisarix.OPS.Interfaces.OpsDeviceShells.BoxStuff
{
    public interface IOpsBoxHubContacts
    {
        OpsHubOutTopology HubOutTopology {get; set; }
        string Contacts { get; }
        string ReturnContacts { get; }
    }
}
