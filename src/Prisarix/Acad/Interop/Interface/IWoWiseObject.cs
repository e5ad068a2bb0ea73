using Prisarix.NativeWrappersGenerator;
using Prisarix.NativeWrappersGenerator.MarshalAsPrisarixAttribute;

namespace Prisarix.Acad.Interop.Interface;

/// <summary>
/// Root native object; the Get methods return interfaces onto its sub parts, so changes made
/// through them apply to this object. CopyFrom takes another instance of the same interface, and
/// DataIn and DataOut must read and write fields in the same order for saved data to load back.
/// </summary>
[NativeAPI]
public interface IWoWiseObject
{
	/// \brief Скопировать данные из другого объекта
	void CopyFrom(IWoWiseObject ci);

	/// \brief  Загрузка внутренних параметров объекта
	ErrCode DataIn(IDataObjectSerializer filer);

	/// \brief  Записать внутренние параметры объекта
	ErrCode DataOut(IDataObjectSerializer filer);

	/// \brief Получить ConnData
	IWoConnection GetConnData();

	/// \brief Получить WoData
	IWoDataContainer GetWoData();

	/// \brief Получить DsData
	IDataStructSerializer GetDsData();

	/// \brief Получить представление 3D дополнительные графические сведенеия
	IWoView3dParts GetWoView3DParts();
	
	/// \brief Получить упрощенное представление 3D дополнительные графические сведенеия
	IWoView3DPartsSimplified GetWoView3DPartsSimplified();

	/// \brief Получить (устанавливать) представление с индивидуальной графикой
	IWoViewGraphic GetWoViewGraphics();
	
	/// \brief Получить (устанавливать) представление с индивидуальной графикой
	IWoViewGraphicSimplified GetWoViewGraphicsSimplified();

	/// \brief Получить идентификатор хозяина, при зависимой графике
	ObjectId GetCompositOwner();

	/// \brief Задать идентификатор хозяина, при зависимой графике
	void SetCompositOwner([Ref] ObjectId ownerId);

	/// \brief Получить статус зависимости
	int IsIndependent();

	/// \brief Задать статус зависимости (s_Cwye_Visual, либо s_Cwye_Capacity)
	void SetIndependence(int mode);

	/// \brief Задать идентификатор графического блока UGO
	void SetUgoId(ObjectId id, bool changeOrigId);

	/// \brief  Получить идентификатор графического блока UGO
	ObjectId GetUgoId();

	/// \brief  Получить идентификатор графического блока UGO, которым перекрывается current
	ObjectId GetOrigUgoId();

	/// \brief  Задать идентификатор графического блока UGO, которым перекрывается current
	void SetOrigUgoId(ObjectId id);

	/// \brief  Получить флаг ориентации трехмерного представления UGO
	bool AllowOrientation();

	/// \brief  Установить флаг ориентации трехмерного представления UGO
	void SetAllowOrientation(bool mode);

	/// \brief  Получить значение Volume Incut
	int IsVolumeIncut();

	/// \brief  Установить значение Volume Incut
	void SetVolumeIncut(int val);

	/// \brief Подсвет данного объекта
	void HighlightObject(int color);

	/// \brief Убрать подсвет объекта
	void UnhighlightObject();

	/// \brief Задать масштабный коэффициент
	void SetScaleFactor(double factor);

	/// \brief Получить масштабный коэффициент
	double GetScaleFactor();

	/// \brief Задать acadUnit
	void SetAcadUnit(double unit);

	/// \brief Получить acadUnit
	double GetAcadUnit();

	/// <summary>
	/// Deposit id is stored as a plain int with no ErrCode, so an invalid value is not reported
	/// here.
	/// </summary>
	void SetObjectDepositId(int depId);

	/// <summary>
	/// Returns the id last set by SetObjectDepositId.
	/// </summary>
	int GetObjectDepositId();

	/// \brief Задать тип объекта
	void SetWoType(WiseObjectType type);

	/// \brief Получить тип объекта
	WiseObjectType GetWoType();

	/// \brief Задать тип объекта
	void SetWoClassType(ClassType type);

	/// \brief Получить тип объекта
	ClassType GetWoClassType();

	/// \brief Задать назначение объекта
	void SetWoPourposeType(int type);

	/// \brief Получить назначение объекта
	int GetWoPourposeType();

	/// \brief Является ли объект живым
	bool IsSoftGripMode();

	/// \brief Вернуть Permanent 3D mode
	bool GetPermanent3DMode();

	/// \brief Задать Permanent 3D mode
	void SetPermanent3DMode(bool mode);
}
