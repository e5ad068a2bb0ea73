/*
 * Declares read-write database settings: a CadLibDatabasePlatform value and an integer PostgreSQL
 * port id.
 */
namespace Prisarix.CAE.Project.CadLib;

public interface ICadLibDatabaseSettings
{
	public CadLibDatabasePlatform Platform { get; set; }
	public int PostgresPortId { get; set; }
}
