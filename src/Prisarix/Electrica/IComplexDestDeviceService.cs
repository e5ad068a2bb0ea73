namespace Prisarix.Electrica;

/// <summary>
/// Sets of fire and security devices are made and broken in pairs: CreateComplexLt with
/// BreakCompexLt, and CreateComplexDd with BreakCompexDd.
/// </summary>
public interface IComplexDestDeviceService
{
	/// <summary>
	/// Создание комплекта для устройства охранно-пожарного оборудования
	/// </summary>
	void CreateComplexLt();

	/// <summary>
	/// Диструктор комплекта для устройства охранно-пожарного оборудования.
	/// </summary>
	void BreakCompexLt();

	/// <summary>
	/// Создание комплекта
	/// для извещателей удаленного доступа
	/// и камер видеонаблюдения.
	/// </summary>
	void CreateComplexDd();

	/// <summary>
	/// диструктор комплектов
	/// для извещателей удаленного доступа
	/// и камер видеонаблюдений.
	/// </summary>
	void BreakCompexDd();
}
