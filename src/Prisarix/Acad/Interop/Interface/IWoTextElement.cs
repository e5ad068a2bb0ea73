using Prisarix.Acad.Interop.Enum;
using Prisarix.NativeWrappersGenerator;
using Prisarix.NativeWrappersGenerator.MarshalAsPrisarixAttribute;
using Prisarix.Utils.Point3d;

namespace Prisarix.Acad.Interop.Interface;

/// <summary>
/// Text anchor element; the font size getter and setter work in the same units as the region size,
/// and the parameterless SetTextStyle restores the default style bound to this kind of object.
/// </summary>
[NativeAPI]
public interface IWoTextElement
{
	/// \brief Установка позиции точки привязки текста
	void SetPosition([Ref] Point3d pos);

	/// \brief Получение позиции точки привязки текста
	Point3d GetPosition();

	/// \brief Установка текста этого объекта
	void SetText([MarshalAsPrisarixString(NativeStringType.CWCHAR), Ref] string text);

	/// \brief Получение текста этого объекта
	void GetText([MarshalAsPrisarixString(NativeStringType.CWCHAR)] out string text);

	/// \brief Получить размер высоты шрифта (с учетом габарита)
	double GetTextSize();

	/// \brief Установить размер высоты шрифта (с учетом габарита)
	void SetTextSize(double size);

	/// \brief Установка шрифта объекта
	void SetFont([MarshalAsPrisarixString(NativeStringType.CWCHAR), Ref] string name);

	/// \brief Получение шрифта объекта
	void GetFont([MarshalAsPrisarixString(NativeStringType.CWCHAR)] out string font);

	/// \brief Задать текстовый стиль ACAD по умолчанию, что закреплен за этим видом в PG
	void SetTextStyle();

	/// \brief Получить ID текстового стиля ACAD по умолчанию
	ObjectId GetTextStyle();

	/// \brief Задать текстовый стиль ACAD
	void SetTextStyle([Ref] ObjectId textStyle);

	/// \brief Включение фоновой подложки для текста
	void SetWipeout(bool mode);

	/// \brief Является ли текст вайпаутом
	bool GetWipeout();

	/// \brief Вернуть флаг ориентации текста 'вверх'
	bool IsTextUp();

	/// \brief Задать флаг ориентации текста 'вверх'
	void SetTextUp(bool mode);

	/// \brief Вернуть флаг ориентации текста по горизонтали
	bool IsHorizontalMode();

	/// \brief Задать флаг ориентации текста по горизонтали
	void SetHorizontalMode(bool mode);

	/// \brief Получить тип для выноски
	int GetNoteType();

	/// \brief Задать тип для выноски
	void SetNoteType(int type);

	/// \brief Получить имя типа для выноски
	void GetNoteTypeName([MarshalAsPrisarixString(NativeStringType.CWCHAR)] out string name);

	/// \brief Задать имя типа для выноски
	void SetNoteTypeName([MarshalAsPrisarixString(NativeStringType.CWCHAR), Ref] string name);

	/// \brief Получить правило размещения на слоях для примечаний
	NoteLayerRule GetNoteLayerRule();

	/// \brief Задать правило размещения на слоях для примечаний
	void SetNoteLayerRule(NoteLayerRule rule);
}
