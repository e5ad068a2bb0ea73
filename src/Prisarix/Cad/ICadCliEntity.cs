using System;

using Prisarix.Acad;
using Prisarix.Utils.Point3d;

namespace Prisarix.Cad
{
    /// <summary>
    /// # Предоставляет интерфейс доступа к объекту типа AcDbEntity.
    /// Определяет относительную позицию объекта в чертеже.
    /// Реализует метод подключения к точкам соединения.
    /// Позволяет определить область объекта.
    /// </summary>
    public interface ICadCliEntity: ICadCliObject
	{
		/// <summary>
		/// Метод InvalidateInstanceBase использует этот метод при регенерации
		/// базового экземпляра
		/// </summary>
		/// <param name="cpId">идентификатор точки для которой отображается подсказка</param>
		void AppearEmptyConnectionPoint(int cpId);
	}

    /// <summary>
    /// # Класс обертка объекта cad среды. Предоставляет доступ к основным операциям над объектом.
    /// </summary>
    public interface ICadCliObject
    {
        /// <summary>
        /// Получить указатель объекта ObjectPtr
        /// </summary>
        /// <returns></returns>
        IntPtr ObjectPtr();
        /// <summary>
        /// Проверка на закрытие на запись
        /// </summary>
        void AssertWrite();
        /// <summary>
        /// Проверка на закрытие на чтение
        /// </summary>
        void AssertRead();
        /// <summary>
        /// Database id of the wrapped object.
        /// </summary>
        ObjectId Id { get; }
        /// <summary>
        /// Получить id по HandleId
        /// </summary>
        /// <param name="hId"></param>
        /// <returns></returns>
        public ObjectId GetIdByHandle(HandleId hId);
    }
}
