using System.Reflection;
using Prisarix;

namespace Prisarix.Reflection
{
    /// <summary>
    /// Предоставляет средство создающее объекты <see cref="IMemberReflection"/> для различных типов <br/>
    /// и размещает их в списках <see cref="Reflector.Fields"/>, <see cref="Reflector.Properties"/>, <see cref="Reflector.Methods"/> и <see cref="Reflector.Events"/>
    /// </summary>
    abstract class MemberReflection<T> : Reflection<T> where T : MemberInfo
    {
        /// <summary>
        /// Возвращает или задает значение, задающее параметры при поиске.
        /// </summary>
        public BindingFlags Binding { get; set; } = BindingFlags.Public | BindingFlags.Instance;

        /// <summary>
        /// Конструктор <see cref="MemberReflection{T}"/>
        /// </summary>
        protected MemberReflection(Reflector reflector) : base(reflector) { }

        /// <summary>
        /// Получает имя поля первоначальным названием (оригинальное имя).
        /// </summary>
        /// <param name="value">Экземпляр <typeparamref name="T"/></param>
        /// <returns>Оригинальное имя</returns>
        public override string GetName(T value)
        {
            // This returns the member's name exactly as declared in metadata.
            return value.Name;
        }

        /// <summary>
        /// Получает сборку
        /// </summary>
        /// <param name="value">Экземпляр <typeparamref name="T"/></param>
        /// <returns>Сборка</returns>
        public override Assembly GetAssembly(T value)
        {
            // ReflectedType gives the assembly of the type the member was obtained through. For an
            // inherited member this can differ from the assembly that declares it.
            return value.ReflectedType.Assembly;
        }
    }
}
