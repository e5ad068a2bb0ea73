using Prisarix.CAE.Localization;
using Prisarix.Reflection;

namespace Prisarix.CAE.Project.CadLib;

/// <summary>
/// Each platform needs a matching display name in the attribute.
/// </summary>
[EnumAttribute(
	CadLibDatabasePlatform.Sql, CaeProjectLocalizationDictionary.SQL,
	CadLibDatabasePlatform.PostgreSql, CaeProjectLocalizationDictionary.PostgreSQL)]
public enum CadLibDatabasePlatform
{
	/// <summary>
	/// Sql is the first member and so the default value of the enum.
	/// </summary>
	Sql,
	PostgreSql,

	// Other names the callers give to the same platforms.
	SqlServer = Sql,
	Postgres = PostgreSql,
}
