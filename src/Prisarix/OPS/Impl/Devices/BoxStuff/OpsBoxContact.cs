/*
 * Holds one box contact as a side plus a list of contact numbers, both exposed as Ugo properties,
 * and builds a display label from them. Callers can test it for overlap with another number list,
 * take a copy of its numbers, or map a side to its opposite.
 */
using System.Collections.Generic;
using System.Text;
using Prisarix.Acad;
using Prisarix.OPS.Enums;
using Prisarix.OPS.Interfaces.OpsDeviceShells.BoxStuff;

namespace Prisarix.OPS.Impl.Devices.BoxStuff
{
    [UgoType(5042, Version = 0, IsVisibleInUgoEditor = false)]
    public sealed class OpsBoxContact : IOpsBoxContact
    {
        #region Fields

        public const int Version = 0;

        #endregion 

        #region Propertyes

        [UgoProperty]
        public OpsBoxLinkContactSide ContactSide { get; set; }

        [UgoProperty]
        public List<int> Contacts { get; } = new List<int>();
        #endregion Propertyes
        #region Methods

        public string GetContactName()
        {
            string name;
            if(Contacts.Count == 1)
                name = $"{ContactSide}[{Contacts[0]}]";
            else
            {
                // Rounds half up, so five contacts give center 3 (three left, two right) and four
                // give 2; with no contacts the label becomes "Side: [] []".
                int center = (int) (Contacts.Count/2.0 + 0.5);
                StringBuilder left = new StringBuilder();
                StringBuilder right = new StringBuilder();
                StringBuilder str = left;

                int loop = 0;
                for (int index = 0; index < Contacts.Count; index++)
                {
                    if(index == center)
                    {
                        str = right;
                        // Resetting the counter stops a leading comma in the right half.
                        loop = 0;
                    }
                    if(loop != 0)
                        str.Append(", ");
                    str.Append(Contacts[index]);
                    loop++;
                }

                name = $"{ContactSide}: [{left}] [{right}]";
            }

            return name;
        }

        public bool ContainsContact(List<int> list)
        {
            // Stops at the first shared number; an empty list yields false.
            foreach (int i in list)
                if(Contacts.Contains(i))
                    return true;

            return false;
        }

        public List<int> GetContacts()
        {
            // Returns a copy, so changes to it do not affect Contacts.
            return new(Contacts);
        }

        public static OpsBoxLinkContactSide GetOpositeSide(OpsBoxLinkContactSide contactSide)
        {
            // Every value other than Vertical maps to Vertical.
            return contactSide switch
            {
                OpsBoxLinkContactSide.Vertical => OpsBoxLinkContactSide.Horisontal,
                _ => OpsBoxLinkContactSide.Vertical,
            };
        }
        #endregion
    }
}
