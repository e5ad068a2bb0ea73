using System;

namespace Prisarix.Kit.Reflection
{
    /// <summary>
    /// Показывает значение свойства в гриде через маску: провайдер <see cref="IPropertyMaskProvider"/>
    /// указанного типа форматирует исходное значение.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
    public sealed class PropertyMaskAttribute : Attribute
    {
        /// <param name="maskProviderType">Тип с открытым конструктором без параметров, реализующий <see cref="IPropertyMaskProvider"/>.</param>
        public PropertyMaskAttribute(Type maskProviderType)
        {
            MaskProviderType = maskProviderType;
        }

        /// <summary>
        /// Тип провайдера маски.
        /// </summary>
        public Type MaskProviderType { get; }

        /// <summary>
        /// Создаёт провайдер маски; null, если тип не задан или не реализует <see cref="IPropertyMaskProvider"/>.
        /// </summary>
        public IPropertyMaskProvider GetMaskProvider()
        {
            if (MaskProviderType == null || !typeof(IPropertyMaskProvider).IsAssignableFrom(MaskProviderType))
            {
                return null;
            }

            return (IPropertyMaskProvider)Activator.CreateInstance(MaskProviderType);
        }
    }
}
