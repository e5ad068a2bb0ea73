using Prisarix.Data.Forms.CustomControlServices;

namespace Prisarix.ObjectLib.ESN.Db.DbImpl
{
	/// <summary>
	/// Фильтр деталей зависимых от текущей группы
	/// </summary>
	[Prisarix.Data.Forms.CustomControlServices.ShowControlFilter]
	public sealed class DbElBoardUtilitySetShowTreeControlFilter : ShowTreeControlFilter
	{
		/// <summary>
		/// Binds this tree filter to DbElBoardUtilitySet for group-dependent filtering.
		/// </summary>
		public DbElBoardUtilitySetShowTreeControlFilter()
			: base(typeof(DbElBoardUtilitySet))
		{
		}
	}
}
