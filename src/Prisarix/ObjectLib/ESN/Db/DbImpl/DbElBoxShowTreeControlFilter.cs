using Prisarix.Data.Forms.CustomControlServices;

namespace Prisarix.ObjectLib.ESN.Db.DbImpl
{
	/// <summary>
	/// Фильтр деталей зависимых от текущей группы
	/// </summary>
	[Prisarix.Data.Forms.CustomControlServices.ShowControlFilter]
	public sealed class DbElBoxShowTreeControlFilter : ShowTreeControlFilter
	{
		/// <summary>
		/// Binds this tree filter to DbElBox for group-dependent filtering.
		/// </summary>
		public DbElBoxShowTreeControlFilter()
			: base(typeof(DbElBox))
		{
		}
	}
}
