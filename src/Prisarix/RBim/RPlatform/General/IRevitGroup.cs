/*
 * Group element returned by CreateGroup; GetMemberIds and UngroupMembers both return member ids.
 */
using System;
using System.Collections.Generic;

namespace Prisarix.RBim.RPlatform.General
{
    public interface IRevitGroup: IRevitElement, IEquatable<IRevitElement>
    {
        IEnumerable<RevitElementId> GetMemberIds();
        IEnumerable<RevitElementId> UngroupMembers();
    }
}
