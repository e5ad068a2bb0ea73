using System;
using System.Runtime.CompilerServices;

namespace Prisarix.Reflection
{
    /// <summary>
    /// Описывает колонку таблицы, в которой показывается свойство. Колонки упорядочиваются
    /// по <see cref="ColumnNumber"/>.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
    public sealed class ColumnInfo : ItemViewableAttribute, IColumnAttribute, IComparable<ColumnInfo>, IComparable
    {
        /// <summary>
        /// Номер колонки; колонки сортируются по возрастанию номера
        /// </summary>
        public int ColumnNumber { get; set; }

        /// <summary>
        /// Ширина колонки: вес при автоподборе, пиксели или миллиметры, смотря по режиму грида.
        /// 100 совпадает с шириной и весом колонки по умолчанию в DataGridView.
        /// </summary>
        public int Width { get; set; } = 100;

        /// <summary>
        /// Тип значений колонки; если не задан, отчёт подставляет тип свойства
        /// </summary>
        public Type ColumnType { get; set; }

        /// <summary>
        /// Переносить текст ячеек по словам
        /// </summary>
        public bool WordWrap { get; set; }

        /// <summary>
        /// Сохранять значение колонки
        /// </summary>
        public bool Serialize { get; set; } = true;


        /// <summary>
        /// Заголовок колонки как текст; нетекстовый заголовок (ключ локализации) даёт null.
        /// </summary>
        string IColumnAttribute.Text
        {
            get => Text as string;
            set => Text = value;
        }

        /// <summary>
        /// Колонки равны, только если это один и тот же экземпляр: отчёт хранит колонки в словаре
        /// по экземпляру атрибута, а у двух свойств атрибуты могут совпадать по значениям.
        /// </summary>
        public override bool Equals(object obj)
        {
            return ReferenceEquals(this, obj);
        }

        public override int GetHashCode()
        {
            return RuntimeHelpers.GetHashCode(this);
        }

        /// <summary>
        /// Сравнивает колонки по номеру; null идёт первым.
        /// </summary>
        public int CompareTo(ColumnInfo other)
        {
            if (other is null)
            {
                return 1;
            }

            return ColumnNumber.CompareTo(other.ColumnNumber);
        }

        int IComparable.CompareTo(object obj)
        {
            if (obj is null)
            {
                return 1;
            }

            if (!(obj is ColumnInfo other))
            {
                throw new ArgumentException($"Object must be of type {nameof(ColumnInfo)}.", nameof(obj));
            }

            return CompareTo(other);
        }
    }
}
