/*
 * Family type element; IsActive and Activate expose its activation state, and Family leads to its
 * family.
 */
using System;

namespace Prisarix.RBim.RPlatform.General
{
    public interface IRevitFamilySymbol:IRevitElement, IEquatable<IRevitElement>
    {
        IRevitFamily Family { get; }
        bool IsActive { get; }
        void Activate();
    }
}
