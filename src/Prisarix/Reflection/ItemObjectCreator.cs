using System.Reflection.Emit;

namespace Prisarix.Reflection
{
    /// <summary>
    /// Предоставляет только статический метод, который создает базовый объект обертки (<see cref="IItemObject"/>).
    /// </summary>
    public class ItemObjectCreator
    {
        /// <summary>
        /// Статический метод создающий <see cref="IItemObject"/> по любому объекту
        /// </summary>
        /// <param name="obj">Объект</param>
        /// <returns>Экземпляр <see cref="IItemObject"/> </returns>
        public static IItemObject CreateItemObject(object obj)
        {
            // A null input gives null. An object that already implements IItemObject is returned
            // as is, without a new wrapper.
            if (obj == null)
            {
                return null;
            }

            var item = obj as IItemObject;

            if (item != null)
            {
                return item;
            }

            //Создать ReflectionItemObject
            return new ReflectionItemObject(obj, null);
        }
    }
}
