using System;

namespace Prisarix.Kit.Reflection
{
    /// <summary>
    /// Вычисляет признак «только для чтения» свойства построителем
    /// <see cref="IReadOnlyPropertyProvider"/>, созданным для объекта.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
    public sealed class DynamicPropertyReadOnlyAttribute : Attribute
    {
        private readonly DynamicPropertyAttributeBase<IReadOnlyPropertyProvider> _builderAgent;

        /// <param name="readOnlyType">Тип, реализующий <see cref="IReadOnlyPropertyProvider"/>.</param>
        public DynamicPropertyReadOnlyAttribute(Type readOnlyType)
        {
            _builderAgent = new DynamicPropertyAttributeBase<IReadOnlyPropertyProvider>(readOnlyType);
        }

        /// <summary>
        /// Доступно ли свойство объекта <paramref name="inst"/> только для чтения.
        /// </summary>
        public bool GetReadOnly(object inst)
        {
            return _builderAgent.Create(inst).ReadOnly;
        }
    }
}
