using Prisarix.NativeWrappersGenerator;
using Prisarix.NativeWrappersGenerator.MarshalAsPrisarixAttribute;
using Prisarix.Utils.Point3d;

namespace Prisarix.Acad.Interop.Interface;

/// <summary>
/// Graphics buffer for individual drawing; primitives accumulate until WoGraphicsClear, and the
/// localCs flag on each call chooses whether coordinates are read in the object's local system.
/// Vertex arrays for hatch and wipeout are marshalled through CwCenterCore.dll create and delete
/// exports, so the caller gives up nothing but must pass a complete closed outline.
/// </summary>
[NativeAPI]
public interface IWoViewGraphicSimplified
{
	/// \brief Проверить видимость.
	bool WoGraphicsVisible();

	/// \brief Задать видимость
	void WoGraphicsVisible(bool visFlag);

	/// \brief Удалить все графиеские примитивы (буфер очищается на 25%, если выделено более N=512 элементов)
	void WoGraphicsClear();

	/// \brief Добавить прямую
	void WoGraphicsAddLine(
		[Ref] Point3d pos1,
		[Ref] Point3d pos2,
		[MarshalAsPrisarixString(NativeStringType.CWCHAR), Ref] string lName,
		[MarshalAsPrisarixString(NativeStringType.CWCHAR), Ref] string threadId,
		bool isLastPointConnected, int cpInd,
		bool localCs);

	/// \brief Добавить дугу
	void WoGraphicsAddArc(
		[Ref] Point3d center,
		[Ref] Point3d normal,
		double startAngle, double endAngle, double radius,
		[MarshalAsPrisarixString(NativeStringType.CWCHAR), Ref] string lName,
		bool localCs, bool fill);

	/// \brief Добавить область
	void WoGraphicsAddHatch(
		[MarshalAsPrisarixArray(NativeArrayType.Default, "CwCenterCore.dll", "CreateWlPoint3dArray", "DeleteWlPoint3dArray"), Ref] Point3d[] vertices,
		[MarshalAsPrisarixString(NativeStringType.CWCHAR), Ref] string lName,
		bool localCs);

	/// \brief Добавить окно
	void WoGraphicsAddWipeout(
		[MarshalAsPrisarixArray(NativeArrayType.Default, "CwCenterCore.dll", "CreateWlPoint3dArray", "DeleteWlPoint3dArray"), Ref] Point3d[] vertices,
		[MarshalAsPrisarixString(NativeStringType.CWCHAR), Ref] string lName,
		bool localCs);
}
