using System;

namespace Prisarix.Studio
{
    /// <summary>
    /// Набор методов для работы с категориями
    /// </summary>
    public class CategoryUtils
    {
        /// <summary>
        /// Установка значения поля
        /// </summary>
        /// <typeparam name="T">Тип значения поля</typeparam>
        /// <param name="valRef">Ссылка на поле</param>
        /// <param name="newValue">Новое значение</param>
        /// <param name="obj">Объект предостовляющий категории</param>
        /// <param name="newValueCanBeNull">Флаг, котоырй говорит о том, что новое значение может быть null</param>
        public static void SetCategoryChangedValue<T>(ref T valRef, T newValue, ICategoryUtilsProvider obj, bool newValueCanBeNull = false)
        {
            // Nulls never reach Equals. Null to value counts as a change. Value to null is ignored
            // unless newValueCanBeNull is set, and that flag also makes null to null count as a
            // change.
            bool objEquals = true;
            if (valRef != null && newValue != null)
            {
                objEquals = valRef.Equals(newValue);
            }
            else if (newValueCanBeNull || (valRef == null && newValue != null))
            {
                objEquals = false;
            }

            if (!objEquals)
            {
                valRef = newValue;
                // Raised after the assignment, so handlers see the new value.
                obj.OnCategoryChanged();
            }
        }
    }
}
