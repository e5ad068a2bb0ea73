/*
 * Holds the chosen database platform and a PostgreSQL port that defaults to 5432.
 */
using Prisarix.Utils;

namespace Prisarix.CAE.Project.CadLib
{
    [Component]
    public sealed class CadLibDatabaseSettings : ICadLibDatabaseSettings
    {
        public CadLibDatabasePlatform Platform{ get; set; }
        
        public int PostgresPortId {get;set;} = 5432;
    }
}
