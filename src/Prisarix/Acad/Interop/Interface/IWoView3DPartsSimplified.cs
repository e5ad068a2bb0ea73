using Prisarix.Acad.Interop.Dto;
using Prisarix.NativeWrappersGenerator;
using Prisarix.NativeWrappersGenerator.MarshalAsPrisarixAttribute;
using Prisarix.Utils.Point3d;

namespace Prisarix.Acad.Interop.Interface;

/// <summary>
/// Simplified 3D view builder; each Add call appends a view, so ClearViews must run before
/// rebuilding to avoid duplicates. Shell entity and point arrays are marshalled through
/// CwCenterCore.dll create and delete exports, and rotation angles are applied only when
/// rotate3DByUgo asks for it.
/// </summary>
[NativeAPI]
public interface IWoView3DPartsSimplified
{
	/// \brief Очистить список видов
	void ClearViews();

	/// \brief Получить объект класса группы по собственному имени
	ObjectId GetGraphicBlock([MarshalAsPrisarixString(NativeStringType.CWCHAR), Ref] string graphicsNameId);

	/// \brief Создать новый блок
	ObjectId CreateGraphicBlock([MarshalAsPrisarixString(NativeStringType.CWCHAR), Ref] string graphicsNameId);

	/// \brief Проверка актуальности состояния блока
	bool IsGraphicBlockUpdated(ObjectId viewId);

	/// \brief Обновить состояние блока
	void UpdateGraphicBlock(ObjectId viewId, [MarshalAsPrisarixArray(NativeArrayType.Default, "CwCenterCore.dll", "CreateShellEntityDtoArray", "DeleteShellEntityDtoArray"), Ref] ShellEntityDto[] enitities);

	/// \brief Добавить графический вид (полигон)
	void AddGraphicView([Ref] Point3d center, [MarshalAsPrisarixArray(NativeArrayType.Default, "CwCenterCore.dll", "CreateShellEntityDtoArray", "DeleteShellEntityDtoArray"), Ref] ShellEntityDto[] enitities,
		HandleId handle, bool rotate3DByUgo, double alphaRot, double betaRot, double gammaRot, [MarshalAsPrisarixString(NativeStringType.CWCHAR), Ref] string layerName);

	/// \brief Добавить графический вид по ID блока
	void AddGraphicView([Ref] Point3d center, ObjectId viewId, HandleId handle, bool rotate3DByUgo, double alphaRot, double betaRot,
		double gammaRot, [MarshalAsPrisarixString(NativeStringType.CWCHAR), Ref] string layerName);

	/// \brief Добавить графический вид (полигон с габаритами Box)
	void AddBoxView([Ref] Point3d center, double x, double y, double z, HandleId handle, bool rotate3DByUgo, double alphaRot, double betaRot,
		double gammaRot, [MarshalAsPrisarixString(NativeStringType.CWCHAR), Ref] string layerName);

	/// \brief Добавить графический вид (линия)
	void AddLineView([Ref] Point3d cen, [Ref] Point3d pnt1, [Ref] Point3d pnt2,
		HandleId handle, bool rotate3DByUgo, double alphaRot, double betaRot, double gammaRot, [MarshalAsPrisarixString(NativeStringType.CWCHAR), Ref] string layerName);

	/// \brief Добавить графический вид (bar - для трасс на сечениях)
	void AddSectionTraceView([Ref] TraceViewInfo sectionTraceViewInfo,
		[MarshalAsPrisarixString(NativeStringType.CWCHAR), Ref] string layerName);

	/// \brief Добавить графический вид (cone)
	void AddConeView([Ref] Point3d center, double radius1, double radius2, double height, HandleId handle, bool rotate3DByUgo,
		double alphaRot, double betaRot, double gammaRot, [MarshalAsPrisarixString(NativeStringType.CWCHAR), Ref] string layerName);

	/// \brief Добавить графический вид (sphere)
	void AddSphereView([Ref] Point3d center, double radius, HandleId handle,
		[MarshalAsPrisarixString(NativeStringType.CWCHAR), Ref] string layerName);

	/// \brief Добавить графический вид (Entity)
	void AddEntityView([Ref] Point3d center, double height, ObjectId ownerId, HandleId handle,
		[MarshalAsPrisarixString(NativeStringType.CWCHAR), Ref] string layerName);

	/// \brief Добавить вид (площадь по параметрам сечения)
	void AddBoxSectionItem(double x, double y, double shiftX, double shiftY);

	/// \brief Добавить вид (площадь по параметрам сечения)
	void AddPolyLineSectionItem([MarshalAsPrisarixArray(NativeArrayType.Default, "CwCenterCore.dll", "CreateWlPoint3dArray", "DeleteWlPoint3dArray"), Ref] Point3d[] pnts, double shiftX, double shiftY);

	/// \brief Добавить вид (площадь по параметрам сечения)
	void AddCircleSectionItem(double radius, double shiftX, double shiftY);

	/// \brief Задать траекторию
	void SetPathCurve([MarshalAsPrisarixArray(NativeArrayType.Default, "CwCenterCore.dll", "CreateWlPoint3dArray", "DeleteWlPoint3dArray"), Ref] Point3d[] pnts);

	/// \brief Задать диапазон сечения трассы (в долях от диапазона трассы)
	void SetSectionTraceGap([Ref] Point3d startPoint, [Ref] Point3d endPoint, double startGapSize, double endGapSize);
}
