/*
 * Binds T as the document type that DataBaseSerializer instantiates.
 */
namespace Prisarix.Data;

public class DbSerializer<T> : DataBaseSerializer
{
	public DbSerializer()
		: base(typeof(T))
	{
	}
}
