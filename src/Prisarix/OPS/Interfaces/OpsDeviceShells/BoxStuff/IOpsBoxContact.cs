/*
 * Describes one side of a box contact link: the side it belongs to and its contact numbers, held
 * as integer lists.
 */
using Prisarix.OPS.Enums;
using System.Collections.Generic;

namespace Prisarix.OPS.Interfaces.OpsDeviceShells.BoxStuff
{
    public interface IOpsBoxContact
    {
        OpsBoxLinkContactSide ContactSide { get; set; }
        List<int> Contacts { get; }
        string GetContactName();
        /// <summary>
        /// This takes a whole list of contact numbers, while Contacts and GetContacts both expose
        /// the numbers as List&lt;int&gt;.
        /// </summary>
        bool ContainsContact(List<int> list);
        List<int> GetContacts();
    }
}
