namespace Prisarix.Data;

/// <summary>
/// A reference to a database record whose record class is not fixed: without an empty record
/// (<see cref="IRefToDb.EmptyDbRef"/>) it has no class to choose a record from.
/// </summary>
public interface IRefToDbNoExactClassSet : IRefToDb
{
}
