namespace Prisarix.ObjectLib.ASU.Db.Kinds;

/// <summary>
/// Marks a kind of tree row that may stand under a row of the kind <typeparamref name="TParent"/>. The parameter is
/// contravariant: a kind that is a child of a base kind is a child of every kind derived from it.
/// </summary>
/// <typeparam name="TParent">The kind of the parent row.</typeparam>
public interface IChildOf<in TParent>
{
}
