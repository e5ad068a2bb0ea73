/*
 * Groups the cable checks into one composite check. The constructor sets the display text and the
 * check name from the same localized string, then registers child checks on the same network in a
 * fixed order. The first five children are generic checks, each parameterized by a check type and
 * given two texts: an error text and a second text. The remaining four children are dedicated
 * check classes that take only the network.
 */
using Prisarix.Acad;
using Prisarix.CAE.ChecksLib;
using Prisarix.Electrica.Calc.Localization;
using Prisarix.Electrica.Localization;
using Prisarix.Platform.Localization;

namespace Prisarix.Electrica.CheckService
{
	/// <summary>
	/// Набор проверок кабелей.
	/// </summary>
	public sealed class ElCableChecks : CaeBaseCheck
	{
		/// <summary>
		/// Создает новый экземпляр <see cref="ElCableChecks"/>.
		/// </summary>
		/// <param name="net">Электросеть</param>
		public ElCableChecks(IAcadNet net)
			: base(net)
		{
			Text = ElectricaCoreLocalizationDictionary.ПроверкаКабелей.GetLocalizedString();
			NameOfCheck = ElectricaCoreLocalizationDictionary.ПроверкаКабелей.GetLocalizedString();
			// The first text here is passed as the dictionary entry itself, with no
			// GetLocalizedString call. The second text, like both texts of the following generic
			// children, is localized before it is passed.
			AddChildCheck(new ElCheckGeneric<ElWireExistingCheck>(net, ElectricaCalcLocalizationDictionary.Отсутствуют_или_введены_некорректные_данные_о_кабелях_, ElectricaCalcLocalizationDictionary.Проверка_кабелей_проведена_не_во_всех_узлах_с_кабелями.GetLocalizedString()));

			AddChildCheck(new ElCheckGeneric<ElWireAprILongCheck>(net, ElectricaCalcLocalizationDictionary.Превышено_доп_ток_кабеля.GetLocalizedString(), ElectricaCalcLocalizationDictionary.Доп_ток_кабеля_меньше_току_вл.GetLocalizedString()));
			AddChildCheck(new ElCheckGeneric<ElWireIlongCheck>(net, ElectricaCalcLocalizationDictionary.Превышен_ток_вл_кабеля.GetLocalizedString(), ElectricaCalcLocalizationDictionary.Ток_вл_больше_расч_тока_кабеля.GetLocalizedString()));
			AddChildCheck(new ElCheckGeneric<ElWireTKzCheck>(net, ElectricaCalcLocalizationDictionary.Превышено_время_КЗ.GetLocalizedString(), ElectricaCalcLocalizationDictionary.Время_КЗ_не_попадает_в_интервал.GetLocalizedString()));

			AddChildCheck(new ElCheckGeneric<ElDeltaUCheck>(net, ElectricaCalcLocalizationDictionary.Превышены_потери_напряжения_по_кабелю.GetLocalizedString(), ElectricaCalcLocalizationDictionary.Падение_напряжения_по_кабелю_составляет.GetLocalizedString()));

			// These four children are standalone check classes that need nothing but the network
			// to be constructed.
			AddChildCheck(new ElControlPortHasCableCheck(net));
			AddChildCheck(new ElCheckWireDbId(net));
			AddChildCheck(new ElCheckWireSquare(net));
			AddChildCheck(new ElCheckWireLongLoadCurrent(net));
		}
	}
}
