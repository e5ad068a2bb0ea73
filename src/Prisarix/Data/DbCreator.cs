/*
 * Binds T as the document type that DataBaseCreator instantiates.
 */
namespace Prisarix.Data;

public class DbCreator<T> : DataBaseCreator
{
	public DbCreator() : base(typeof(T))
	{
	}
}
