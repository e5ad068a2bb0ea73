
/*
 * Lazy-loaded byte array property with no behaviour beyond its generic base.
 */
namespace Prisarix.Data.LazyLoad;

public class DbDwgFileLazyLoadProperty : DbLazyLoadProperty<byte[]>
{
	public DbDwgFileLazyLoadProperty(string fieldName, byte[] defVal) : base(fieldName, defVal)
	{
	}
}
