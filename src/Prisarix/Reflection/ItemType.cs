using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using Prisarix.Kit.CategoryOrderService;
using Prisarix.Studio.Tree;
using Prisarix.Utils;

namespace Prisarix.Reflection
{
    /// <summary>
    /// Описание типа
    /// </summary>
    public abstract class ItemType : ItemComposite, IItemType
    {

        /// <summary>
        /// Список свойств типа
        /// </summary>
        public abstract List<IItemProperty> ItemPropertes { get; }

        /// <summary>
        /// Проверяет, соответствует ли указанный тип типу описания.
        /// </summary>
        public virtual bool IsTypeAssignableFrom(Type type)
        {
            return false;
        }

        /// <summary>
        /// Создать экзепляр данного типа
        /// </summary>
        public virtual object CreateInstance()
        {
            return null;
        }

        /// <summary>
        /// Возвращает тип элемента.
        /// </summary>
        public virtual Type Type
        {
            get { return null; }
        }

        /// <summary>
        /// The type carries <see cref="ObsoleteAttribute"/>; a description without a type is not obsolete.
        /// </summary>
        public virtual bool IsObsolete => Type != null && Type.IsDefined(typeof(ObsoleteAttribute), false);

        /// <summary>
        /// Возвращает или задает редактор типа.
        /// </summary>
        public virtual object Editor { get; set; }

        /// <summary>
        /// Возвращает или задает конвертер типа.
        /// </summary>
        public virtual TypeConverter TypeConverter { get; set; }

        private Comparison<string> _categoryComparison;
        /// <summary>
        /// Возвращает делегат сравнения категорий для сортировки свойств в браузере.
        /// </summary>
        public virtual Comparison<string> CategoryComparison
        {
            get
            {
                // The comparison is resolved once and then cached for the lifetime of this type
                // description.
                if (_categoryComparison == null)
                {
                    if (Type != null)
                    {
                        // A CategoryOrdersAttribute on the type, including an inherited one, takes
                        // priority over the platform service.
                        object[] attributes = Type.GetCustomAttributes(typeof(CategoryOrdersAttribute), true);
                        if (attributes.Length > 0)
                        {
                            CategoryOrdersAttribute attr = attributes[0] as CategoryOrdersAttribute;
                            _categoryComparison = attr.CompareCategories;
                        }
                    }

                    if (_categoryComparison == null)
                    {
                        // ResolveNotNull is expected to supply the service. The default string
                        // comparer below applies only if the service's method yields no delegate.
                        _categoryComparison = CwPlatform.ResolveNotNull<ICategoryOrderService>().CompareCategories;
                    }

                    if (_categoryComparison == null)
                    {
                        _categoryComparison = (a, b) => Comparer<string>.Default.Compare(a, b);
                    }
                }
                return _categoryComparison;
            }
        }

        /// <summary>
        /// Создает копию объекта описания.
        /// </summary>
        /// <returns></returns>
        public override Studio.Tree.IItem Copy()
        {
            ItemType res = base.Copy() as ItemType;

            res.Editor = Editor;
            res.TypeConverter = TypeConverter;
            return res;
        }
    }
}
