using Prisarix.Studio.Tree;

using Prisarix.Data;

namespace Prisarix.Electrica.GUI
{
  /// <summary>
  /// Фильтр технологического оборудования: фильтрация неподходящих под категорию нагрузки ТП
  /// </summary>
  internal class TechnicalEquipmentFilter : PredicateFilter<IItem>
  {
    #region Constructors

    /// <summary>
    /// The predicate captures the category, so one filter instance matches a single load category.
    /// </summary>
    public TechnicalEquipmentFilter(LoadingCategory category)
      : base(true, item => IsItemVisible(category, item), null)
    {
      IsUseWeakFilters = true;
    }

    private static bool IsItemVisible(LoadingCategory category, IItem item)
    {
      // Items that are not technical equipment are always shown; only equipment is compared by
      // category.
      if(item as TechnicalEquip == null)
        return true;

      //Если категории не совпадают, то скрываем элемент
      return ((TechnicalEquip)item).LoadCategory == category;
    }

    #endregion Constructors
  }
}
