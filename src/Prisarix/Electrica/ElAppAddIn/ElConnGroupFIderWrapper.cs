using Prisarix.CAE;
using Prisarix.CAE.ChecksLib;
using Prisarix.ObjectLib.WireCommon.CaeFider;
using Prisarix.ObjectLib.ESN.Equipment.Fiders;
using Prisarix.ObjectLib.WireCommon.CaeFider.Model;

namespace Prisarix.Electrica.ElAppAddIn;

/// <summary>
/// Враппер аппарата связи
/// </summary>
public interface IElConnGroupFiderWrapper : IEsnFiderProvider
{
	/// <summary>
	/// Проверка автомата на ток
	/// </summary>
	ElCurrentCheck AutCurrentCheck { get; }

	/// <summary>
	/// Проверка автомата на ток срабатывания
	/// </summary>
	ElStartCurrentCheck AutStartCurrentCheck { get; }

	/// <summary>
	/// Проверка автомата на ток КЗ - минимальный
	/// </summary>
	ElMinKzCheck AutMinKzCheck { get; }

	/// <summary>
	/// Проверка автомата на ток КЗ - максимальный
	/// </summary>
	ElMaxKzCheck AutMaxKzCheck { get; }

	/// <summary>
	/// Проверка автомата на динамическую стойкость
	/// </summary>
	ElDynResistanceOfAutomatCheck AutDynResCheck { get; }

	/// <summary>
	/// Проверка автомата на ток утечки
	/// </summary>
	ElLeakICheck AutLeakICheck { get; }

	/// <summary>
	/// Проверка УЗО на ток утечки
	/// </summary>
	ElLeakICheck UzoLeakICheck { get; }
}

/// <summary>
/// Предоставляет данные для расчета ПРМ
/// </summary>
public interface IEsnFiderProvider
{
	/// <summary>
	/// Аппарат связи
	/// </summary>
	IElFider EsnFider { get; }
}
