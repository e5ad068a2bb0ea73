using System.Reflection;
using Prisarix;

namespace Prisarix.Reflection
{
    /// <summary>
    /// Реализует объект рефлексии полей
    /// </summary>
    sealed class FieldReflection : MemberReflection<FieldInfo>, IFieldReflection, ITypeMemberReflection<FieldInfo>
    {
        /// <summary>
        /// Конструктор <see cref="FieldReflection"/>
        /// </summary>
        /// <param name="reflector">Рефлектор родитель</param>
        public FieldReflection(Reflector reflector) : base(reflector) { }
    }

    /// <summary>
    /// Реализует объект рефлексии методов
    /// </summary>
    sealed class MethodReflection : MemberReflection<MethodInfo>, IMethodReflection, ITypeMemberReflection<MethodInfo>
    {
        /// <summary>
        /// Конструктор <see cref="MethodReflection"/>
        /// </summary>
        /// <param name="reflector">Рефлектор родитель</param>
        public MethodReflection(Reflector reflector) : base(reflector) { }
    }
}
