using Prisarix.Acad.Interop.Enum;
using Prisarix.NativeWrappersGenerator;
using Prisarix.NativeWrappersGenerator.MarshalAsPrisarixAttribute;
using Prisarix.Utils.Point3d;

namespace Prisarix.Acad.Interop.Interface;

/// <summary>
/// Callout note holding up to three strings plus a list of leader points; leader point indices run
/// from zero to GetNoteLineCount minus one, and AddNoteLine returns an int whose meaning is set by
/// the native side. Border and string list arrays are allocated through CwCenterCore.dll and must
/// be released with the matching delete export.
/// </summary>
[NativeAPI]
public interface IWoTextNote
{
	/// \brief Задать cстроку
	void SetString([MarshalAsPrisarixString(NativeStringType.CWCHAR), Ref] string str1, [MarshalAsPrisarixString(NativeStringType.CWCHAR), Ref] string str2, [MarshalAsPrisarixString(NativeStringType.CWCHAR), Ref] string str3);

	/// \brief Получить строку
	void GetString([MarshalAsPrisarixString(NativeStringType.CWCHAR)] out string str1, [MarshalAsPrisarixString(NativeStringType.CWCHAR)] out string str2, [MarshalAsPrisarixString(NativeStringType.CWCHAR)] out string str3);

	/// \brief Включение фоновой подложки для текста
	void SetWipeout(bool wipeout);

	/// \brief Является ли текст вайпаутом
	bool GetWipeout();

	/// \brief Определить режим отображения подложки и выносной линии для текста примечания
	void SetFrame(bool line, bool border);
	
	/// \brief Получить режим отображения подложки и выносной линии для текста примечания
	void GetFrame(out bool line, out bool border);

	/// \brief Рассчитывает габариты текста из габаритов текстовых объектов, на которые этот объект ссылается
	void GetBorder(out Point3d cor1, out Point3d cor2);

	/// \brief Задать/снять линию выноски текста
	void SetNoteLine(bool isLine);

	/// \brief Вернуть признак наличия линии выноски
	bool GetNoteLine();

	/// \brief Задать/снять автоматическое обновление габаритов при GetBorder
	void SetAutoUpdate(bool val);

	/// \brief Вернуть признак автоматического обновления габаритов при GetBorder
	bool GetAutoUpdate();

	/// \brief Задать/снять рамку вокруг текста
	void SetNoteBorder(bool isBorder);

	/// \brief Вернуть признак наличия рамки вокруг текста
	bool GetNoteBorder();

	/// \brief Задать/снять рамки вокруг пунктов текста
	void SetStringBorders(bool b1, bool b2, bool b3);

	/// \brief Вернуть признак наличия рамок вокруг пунктов текста
	void GetStringBorders(out bool b1, out bool b2, out bool b3);

	/// \brief Задать/снять подрисовку выноски текста
	void SetOutLine(bool isOutLine);

	/// \brief Вернуть признак наличия подрисовки выноски текста
	bool GetOutLine();

	/// \brief Включение режима "Аттрибут", по которому можно будет автоматически обновлять этот объект, при изменении параметров объекта связанного с текстом
	void SetAttributeBehavior(bool isAttr);

	/// \brief Получить режим "Аттрибут"
	bool GetAttributeBehavior();

	/// \brief Задать тип стрелки
	void SetArrowType(int type);

	/// \brief Получить тип стрелки
	int GetArrowType();

	/// \brief Переопределение текстового стиля
	void SetTextStyle([Ref] ObjectId id);

	/// \brief Получить переопределенный текстовый стиль. По умолчанию NULL
	ObjectId GetTextStyle();

	/// \brief Задать новый шрифт
	void SetFont([MarshalAsPrisarixString(NativeStringType.CWCHAR), Ref] string name);

	/// \brief Получить шрифт текста
	void GetFont([MarshalAsPrisarixString(NativeStringType.CWCHAR)] out string font);

	/// \brief Задать высоту значка
	void SetSize(double size);

	/// \brief Получить высоту значка
	double GetSize();

	/// \brief Добавить точку выноски
	int AddNoteLine([Ref] Point3d pos);

	/// \brief Получить координату верхнего левого угла текста примечания
	int GetNoteLine(int index, out Point3d pos);

	/// \brief Задать координату точки выноски
	void SetNoteLine(int index, [Ref] Point3d pos);

	/// \brief Получить количество точек выноски
	int GetNoteLineCount();

	/// \brief Разрешить/запретить автоматическое перемещение выноски при трансформации
	ErrCode SetMoveLinesOnTransform(int mode);

	/// \brief Получить признак MoveLinesOnTransform
	int GetMoveLinesOnTransform();

	/// \brief Получить тип для выноски
	int GetNoteType();

	/// \brief Задать тип для выноски
	void SetNoteType(int type);

	/// \brief Получить имя типа для выноски
	void GetNoteTypeName([MarshalAsPrisarixString(NativeStringType.CWCHAR)] out string name);

	/// \brief Задать имя типа для выноски
	void SetNoteTypeName([MarshalAsPrisarixString(NativeStringType.CWCHAR), Ref] string name);

	/// \brief Поворачивание примечания
	void RotateNote(double angle, [Ref] Point3d axe);

	/// \brief Вернуть тип объекта текста примечания
	NoteModeType GetViewNoteType();

	/// \brief Установить тип объекта текста примечания
	void SetViewNoteType(NoteModeType nType);

	/// \brief Задать содержимое текст примечания
	void SetListContent([MarshalAsPrisarixArray(NativeArrayType.String, "CwCenterCore.dll", "CreateCstrArray", "DeleteCstrArray")] [Ref] string[] content);

	/// \brief Получить содержимое текст примечания
	void GetListContent([MarshalAsPrisarixArray(NativeArrayType.String, "CwCenterCore.dll", "CreateCstrArray", "DeleteCstrArray")] out string[] content);

	/// \brief Вернуть признак выравнивания текста по левому краю слева от выноски
	bool GetLeftMode();

	/// \brief Задать признак выравнивания текста по левому краю
	void SetLeftMode(bool isLeft);

	/// \brief Вернуть признак размещения текста над выноской
	bool GetUpMode();

	/// \brief Задать признак размещения текста над выноской
	void SetUpMode(bool isUp);

	/// \brief Вернуть признак подрисовки выноски для многостроч.текста
	bool IsUnderlineForMlNote();

	/// \brief Задать признак подрисовки выноски для многостроч.текста
	void SetUnderlineForMlNote(bool isInderline);

	/// \brief Вернуть признак использования в примечании ограниченного количества строк
	bool GetColumnLimited();

	/// \brief Задать признак использования в примечании ограниченного количества строк
	void SetColumnLimited(bool val);

	/// \brief Вернуть ограничение количества строк
	int GetColumnLineCount();

	/// \brief Задать ограничение количества строк
	void SetColumnLineCount(int val);

	/// \brief Вернуть коэффициент смещения текста примечания в порту по вертикали
	double GetShift();

	/// \brief Задать коэффициент смещения текста примечания в порту по вертикали
	void SetShift(double sh);

	/// \brief Получить правило размещения на слоях для примечаний
	NoteLayerRule GetNoteLayerRule();

	/// \brief Задать правило размещения на слоях для примечаний
	void SetNoteLayerRule(NoteLayerRule noteLayerRule);
}
