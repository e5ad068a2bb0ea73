using System;
using System.ComponentModel;

using Prisarix.Studio;
using Prisarix.Utils;

namespace Prisarix.Reflection
{
    /// <summary>
    /// Размечает элемент дерева
    /// </summary>
    [Localizable(true)]
    public class ItemAttribute : Attribute
    {
        /// <summary>
        /// Конструктор <see cref="ItemAttribute"/>
        /// </summary>
        public ItemAttribute()
        {
            // Empty strings rather than null, so readers of these members can skip null checks.
            Name = string.Empty;
            Tab = string.Empty;
            Category = string.Empty;
            Description = string.Empty;
            Text = string.Empty;
        }

        /// <summary>
        /// Имя элемента
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Категория элемента
        /// </summary>
        public object Category { get; set; }

        /// <summary>
        /// Объект, вкладка которого используется в качестве вкладки по умолчанию
        /// </summary>
        public object Tab { get; set; }

        /// <summary>
        /// Установить отображение элемента в соответсвии с активным приложением
        /// </summary>
        public ApplicationTypeEnum[] Application { get; set; }

        /// <summary>
        /// Установить отсутсвие отображения элемента в соответсвии с активным приложением
        /// </summary>
        public ApplicationTypeEnum[] ExceptApplication { get; set; }

        /// <summary>
        /// Позволяет указать, работает ли текущая функция в текущей платформе.
        /// </summary>
        public CadPlatform CadPlatform { get; set; } = CadPlatform.All;

        /// <summary>
        /// Отображение элемента
        /// </summary>
        public bool Visible
        {
            get
            {
                // An item is hidden on platforms its CadPlatform flags do not cover, even if
                // Visible was set to true.
                return _visible && IsCorrectPlatform;
            }
            set
            {
                _visible = value;
            }
        }

        /// <summary>
        /// Описание элемента
        /// </summary>
        public object Description { get; set; }

        /// <summary>
        /// Текст отображаемый пользователям
        /// </summary>
        public object Text { get; set; }

        bool _visible = true;

        /// <summary>
        /// Проверяет работает ли текущий функционал в активной платфотме Cad Programm
        /// </summary>
        protected bool IsCorrectPlatform
        {
            get
            {
                // This is a flag test: every bit of the active platform must be present in
                // CadPlatform. The default All matches any platform.
                return (CadPlatform & CwPlatform.CadPlatform) == CwPlatform.CadPlatform;
            }
        }
    }

    /// <summary>
    /// Размечает элемент дерева описанием иконки
    /// </summary>
    public class ItemIconedAttribute : ItemAttribute
    {
        /// <summary>
        /// Конструктор <see cref="ItemIconedAttribute"/>
        /// </summary>
        public ItemIconedAttribute() { }

        /// <summary>
        /// Путь до иконки объекта
        /// </summary>
        public object Icon { get; set; }

        /// <summary>
        /// Путь до иконки маленькой, если ее установить, то <see cref="Icon"/> будет <br />
        /// соответственно большой иконкой, но если её не установить, то будет использоваться <see cref="Icon"/> <br />
        /// для обоих иконок.
        /// </summary>
        public object IconSmall
        {
            get
            {
                // Assigning null restores the fallback to Icon.
                if (_iconSmall == null)
                {
                    return Icon;
                }
                return _iconSmall;
            }
            set
            {
                _iconSmall = value;
            }
        }
        private object _iconSmall;
    }
}
