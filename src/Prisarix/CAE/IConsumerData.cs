/*
 * Contract for one electrical consumer's load data: power, current, power factor, start figures,
 * phase and count. It is exposed as a tree item that raises change notifications. Callers can ask
 * it to recompute its nominal current, and to say whether it is left out of a calculation for a
 * given mode and season.
 */
using Prisarix.Acad;
using Prisarix.ObjectLib.WireCommon.CaeFider.Calculation.Power;
using Prisarix.Electrica;
using Prisarix.Studio.Tree;
using System.ComponentModel;

namespace Prisarix.CAE
{
	public interface IConsumerData : IItemComposite, INotifyPropertyChanged
	{
		#region Свойства

		IConsumerDataContainer Data { get; }
		IAcadObject ConsumerObject { get; set; }
		ConsumerId ConsumerId { get; }
		double CosPhi { get; set; }
		int Count { get; set; }
		double Inom { get; set; }
		bool IsSupply { get; set; }
		double Istart { get; set; }
		double Ki { get; set; }
		double Kpd { get; set; }
		double Kstart { get; set; }
		ElPhaseEnum Phase { get; set; }
		double Pnom { get; set; }
		double Qnom { get; set; }
		double TgPhi { get; }
		bool IsReservedEquipFound { get; set; }
		#endregion

		#region Методы

		bool GetIsNotUseInCalculation(PowerCalculationMode powerCalculationMode, PowerCalculationSeason season);
		void CalcConsumerInom();

		#endregion
	}
}
