using System.Collections.Generic;
using Prisarix.Acad;
using Prisarix.Piping.Common.Pipes;
using Prisarix.Utils.Point3d;

namespace Prisarix.Heating;

/// <summary>
/// Creates and removes twin risers and their connection points on the drawing.
/// </summary>
public interface IHtTwinStandPipeService
{
	/// <summary>
	///     Cоздает связующую точку для сдвоенного стояка
	/// </summary>
	/// <param name="net">Горизонтальная ветка</param>
	/// <param name="pos">Позиция для точки холла</param>
	ObjectId CreateConnectionPoint(IAcadNet net, Point3d pos);

	/// <summary>
	///     Удаление связующей точку для сдвоенного стояка
	/// </summary>
	/// <param name="twinStandPipe">Сдвоенный стояк</param>
	void RemoveConnectionPoint(ITwinStandPipe twinStandPipe);

	/// <summary>
	///     Создать сдвоенный стояк
	/// </summary>
	void CreateTwinStandPipe();

	/// <summary>
	///     Создать сдвоенный стояк моментально
	/// </summary>
	/// <param name="distanceBetweenPipe">
	///     Расстояние между стояками
	/// </param>
	ITwinStandPipe CreateTwinStandPipeInstant(double distanceBetweenPipe);

	/// <summary>
	///     Создать сдвоенный стояк
	/// </summary>
	/// <param name="subObjIds">Список выбранных объектов на схеме</param>
	/// <param name="pos">Позиция для сдвоенного стояка</param>
	TbTwinStandPipe CreateTwinStandPipeComplex(List<ObjectId> subObjIds, Point3d pos);
}
