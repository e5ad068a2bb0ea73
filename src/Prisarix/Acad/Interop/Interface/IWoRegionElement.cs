using Prisarix.NativeWrappersGenerator;
using Prisarix.NativeWrappersGenerator.MarshalAsPrisarixAttribute;
using Prisarix.Utils.Point3d;

namespace Prisarix.Acad.Interop.Interface;

/// <summary>
/// Every setter and getter here reports its outcome through ErrCode, so callers should check it
/// rather than assume the size or shape was applied.
/// </summary>
[NativeAPI]
public interface IWoRegionElement
{
	/// \brief Задать размер
	ErrCode SetRegionSize(double w, double h);

	/// \brief Получить размер
	ErrCode GetRegionSize(out double w, out double h);

	/// \brief Задать геометрию узла как круг
	ErrCode SetGpCircle(bool isCircle);

	/// \brief Являются ли габариты окружностью или многоугольником
	ErrCode GetGpCircle(out bool isCircle);

	/// \brief Изменить отображение габаритов как окружности
	ErrCode SetGpCircleScale(double scale);

	/// \brief Получить координаты крайних точек в локальной системе координат
	void GetVertexArray([MarshalAsPrisarixArray(NativeArrayType.Default, "CwCenterCore.dll", "CreateWlPoint3dArray", "DeleteWlPoint3dArray")] out Point3d[] verArr);
}
