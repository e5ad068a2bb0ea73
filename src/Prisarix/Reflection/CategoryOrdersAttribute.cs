using System;
using System.Collections.Generic;
using Prisarix.Platform.Localization;

namespace Prisarix.Reflection
{
    /// <summary>
    /// Задаёт порядок категорий свойств типа в гриде. Аргументы идут парами: категория (строка или
    /// член словаря локализации) и её номер. Категории сравниваются по локализованному имени, поэтому
    /// порядок совпадает с тем, что видит пользователь.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Interface)]
    public sealed class CategoryOrdersAttribute : Attribute
    {
        private readonly object[] _categoriesAndOrders;
        private Dictionary<string, int> _orders;

        /// <param name="categoriesAndOrders">Пары «категория, номер»; непарный последний элемент не учитывается.</param>
        public CategoryOrdersAttribute(params object[] categoriesAndOrders)
        {
            _categoriesAndOrders = categoriesAndOrders ?? Array.Empty<object>();
        }

        /// <summary>
        /// Сравнивает две категории по номерам. Категории без номера идут после пронумерованных и
        /// упорядочиваются между собой по имени.
        /// </summary>
        public int CompareCategories(string categ1, string categ2)
        {
            Dictionary<string, int> orders = _orders ?? (_orders = BuildOrders());

            bool hasOrder1 = categ1 != null && orders.ContainsKey(categ1);
            bool hasOrder2 = categ2 != null && orders.ContainsKey(categ2);

            if (hasOrder1 && hasOrder2)
            {
                int result = orders[categ1].CompareTo(orders[categ2]);
                return result != 0 ? result : string.Compare(categ1, categ2, StringComparison.CurrentCulture);
            }

            if (hasOrder1)
            {
                return -1;
            }

            if (hasOrder2)
            {
                return 1;
            }

            return string.Compare(categ1, categ2, StringComparison.CurrentCulture);
        }

        /// <summary>
        /// Maps each localized category name to its number; a category named twice keeps the first
        /// number.
        /// </summary>
        private Dictionary<string, int> BuildOrders()
        {
            var orders = new Dictionary<string, int>();
            for (int i = 0; i + 1 < _categoriesAndOrders.Length; i += 2)
            {
                string name = LocalizationManager.Localize(_categoriesAndOrders[i]);
                if (name == null || orders.ContainsKey(name))
                {
                    continue;
                }

                orders.Add(name, Convert.ToInt32(_categoriesAndOrders[i + 1]));
            }

            return orders;
        }
    }
}
