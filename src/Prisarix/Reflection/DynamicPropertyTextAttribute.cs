/*
 * Computes a property's caption per object: the constructor wraps the given type in a builder
 * agent, and GetText asks that agent for a builder for the instance and returns its Text, which
 * CustomPropertyDescriptor.DisplayName uses.
 */
using System;
using System.Runtime.CompilerServices;
using Prisarix.Kit.Reflection;

namespace Prisarix.Reflection
{
    /// <summary>
    /// Устанавливает динамически вычисляемый текст свойства.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
    public sealed class DynamicPropertyTextAttribute : Attribute
    {
        private readonly DynamicPropertyAttributeBase<ITextPropertyBuilder> _builderAgent;

        public DynamicPropertyTextAttribute(Type textType)
        {
            _builderAgent = new DynamicPropertyAttributeBase<ITextPropertyBuilder>(textType);
        }

        public string GetText(object inst)
        {
            // A new builder is requested for each call and each instance, so the same attribute
            // can give different captions for different objects.
            return _builderAgent.Create(inst).Text;
        }
    }

}
