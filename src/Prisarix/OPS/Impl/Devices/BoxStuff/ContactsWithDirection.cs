/*
 * Pairs a list of contact numbers with the IsIn flag; the second constructor keeps the given list
 * instance.
 */
using System.Collections.Generic;

namespace Prisarix.OPS.Impl.Devices.BoxStuff;

internal class ContactsWithDirection
{
    public List<int> Contacts = new();

    public bool IsIn;

    public ContactsWithDirection()
    {
    }

    public ContactsWithDirection(List<int> contacts, bool isIn)
    {
        Contacts = contacts;
        IsIn = isIn;
    }
}
