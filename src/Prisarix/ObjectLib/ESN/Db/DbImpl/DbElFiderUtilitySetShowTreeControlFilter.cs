/*
 * Declares a ShowControlFilter-marked tree-control filter that passes DbElFiderUtilitySet to its
 * base constructor.
 */
using Prisarix.Data;
using Prisarix.Data.Forms.CustomControlServices;


namespace Prisarix.ObjectLib.ESN.Db.DbImpl
{
	[ShowControlFilter]
	public sealed class DbElFiderUtilitySetShowTreeControlFilter : ShowTreeControlFilter
	{
		#region Конструкторы.

		public DbElFiderUtilitySetShowTreeControlFilter()
			: base(typeof(DbElFiderUtilitySet))
		{
		}
		#endregion
	}
}
