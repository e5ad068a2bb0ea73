using System;

namespace Prisarix.ObjectLib.WireCommon.Canals.Grooming.Model.Identity;

/// <summary>
/// The identity of a grooming item, kept across rebuilds of the grooming tree so that a selection
/// can be found again. Ids compare by value through IEquatable, so calling Equals on two ids uses
/// the id's own comparison, not reference equality.
/// </summary>
public interface IGroomingItemId : IEquatable<IGroomingItemId>
{
}
