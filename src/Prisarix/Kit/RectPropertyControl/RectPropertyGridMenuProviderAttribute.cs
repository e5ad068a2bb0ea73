using System;

namespace Prisarix.Kit.RectPropertyControl
{
    /// <summary>
    /// Называет для класса провайдер дополнительных кнопок контрола со свойствами — тип,
    /// реализующий <see cref="IRectPropertyGridMenuProvider"/>.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Interface, AllowMultiple = true)]
    public sealed class RectPropertyGridMenuProviderAttribute : Attribute
    {
        public RectPropertyGridMenuProviderAttribute(Type provider)
        {
            Provider = provider;
        }

        /// <summary>
        /// Тип провайдера кнопок.
        /// </summary>
        public Type Provider { get; }
    }
}
