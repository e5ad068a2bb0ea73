/*
 * Records a database object reference that failed to load, with its table name and id.
 */
namespace Prisarix.Data

{
	public class DbKitDbObjectRefFieldError : DbKitFieldError
	{
		// Properties
		public string TableName { get; set; }
		public int Id { get; set; }
	}
}
