using System;
using System.Collections.Generic;
using Prisarix.Platform.Localization;
using Prisarix.Studio.Tree;

namespace Prisarix.Studio.Solution
{
    /// <summary>
    /// Описание типа элемента раздела (проекта, документа, представления), собранное из атрибута
    /// класса элемента. Имя, текст, категория и описание берутся из атрибута; если имя не задано,
    /// им служит имя класса.
    /// </summary>
    public abstract class ItemType : ItemComposite, IItemType
    {
        /// <summary>
        /// Конструктор
        /// </summary>
        /// <param name="attribute">Атрибут класса элемента</param>
        /// <param name="type">Класс элемента</param>
        protected ItemType(Attributes.ItemAttribute attribute, Type type)
        {
            Attribute = attribute;
            Object = type;

            if (attribute == null)
            {
                Name = type?.Name;
                FileExt = new string[] { };
                return;
            }

            Name = string.IsNullOrEmpty(attribute.Name) ? type?.Name : attribute.Name;
            var text = LocalizationManager.Localize(attribute.Text);
            Text = string.IsNullOrEmpty(text) ? Name : text;
            Category = LocalizationManager.Localize(attribute.Category) ?? string.Empty;
            Description = LocalizationManager.Localize(attribute.Description) ?? string.Empty;
            FileExt = attribute.FileExt ?? new string[] { };
            IsAutoLoad = attribute.IsAutoLoad;
            User = attribute.User;
        }

        /// <summary>
        /// Атрибут, из которого собрано описание
        /// </summary>
        public Attributes.ItemAttribute Attribute { get; }

        /// <summary>
        /// Класс элемента
        /// </summary>
        public Type Object { get; set; }

        /// <summary>
        /// Расширения файлов элемента, без точки
        /// </summary>
        public string[] FileExt { get; set; }

        /// <inheritdoc />
        public bool IsAutoLoad { get; set; }

        /// <inheritdoc />
        public bool User { get; set; }

        /// <summary>
        /// Пиктограмма типа
        /// </summary>
        public Enum Image { get; set; }

        /// <inheritdoc />
        public override IEnumerable<Enum> Images => Image == null ? new List<Enum>() : new List<Enum> { Image };

        /// <summary>
        /// Создает новый экземпляр элемента этого типа.
        /// </summary>
        public IItemObject Create()
        {
            return CreateItem(this);
        }

        /// <summary>
        /// Создает элемент указанного типа.
        /// </summary>
        protected abstract IItemObject CreateItem(IItemType type);
    }
}
