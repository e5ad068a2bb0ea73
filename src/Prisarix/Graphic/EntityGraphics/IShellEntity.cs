using Prisarix.Utils.Geometry3d;
using Prisarix.Utils.Point3d;

namespace Prisarix.Graphic.EntityGraphics
{
    /// <summary>
    /// Сущность объема
    /// </summary>
    public interface IShellEntity 
    {
        /// <summary>
        /// Цвет
        /// </summary>
        EntityColor Color { get; }
        /// <summary>
        /// Габарит
        /// </summary>
        BoundBox3d BoundBox { get; }
        /// <summary>
        /// Сетка графики
        /// </summary>
        IMesh Mesh { get; }
        /// <summary>
        /// Устанавливает размер равный scale
        /// </summary>
        /// <param name="scale"></param>
        IShellEntity Scale(double scale);
        /// <summary>
        /// Устанавливает размеры равные переданным аргументам
        /// </summary>
        /// <param name="xScale"></param>
        /// <param name="yScale"></param>
        /// <param name="zScale"></param>
        IShellEntity Scale(double xScale, double yScale, double zScale);
        /// <summary>
        /// Поворачивает сущность относительно оси на значение угла
        /// </summary>
        /// <param name="axis">Ось</param>
        /// <param name="angle">Угол</param>
        /// <returns></returns>
        IShellEntity Rotate(Point3d axis, double angle);
        /// <summary>
        /// Переносит сущность относительно оси на значение сдвига
        /// </summary>
        /// <param name="axis">Ось</param>
        /// <param name="shift">Сдвиг</param>
        /// <returns></returns>
        IShellEntity Move(Point3d axis, double shift);
        /// <summary>
        /// Возвращает преобразованную копию оригинала
        /// </summary>
        /// <returns></returns>
        IShellEntity GetCopy();
        /// <summary>
        /// Выполняет изменение системы координат сущности
        /// </summary>
        /// <param name="position">Позиция в которую будет перенесен объект</param>
        /// <param name="transformationAxeX">Новая ось X</param>
        /// <param name="transformationAxeY">Новая ось Y</param>
        /// <param name="transformationAxeZ">Новая ось Z</param>
        /// <returns></returns>
        IShellEntity TransformBy(Point3d position, Point3d transformationAxeX, Point3d transformationAxeY, Point3d transformationAxeZ);
    }
}
