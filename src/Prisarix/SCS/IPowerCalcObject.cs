/*
 * Describes a drawing object that holds power calculation data. Data is stored through one of two
 * setters, one for section calculation data and one for ordinary calculation data.
 * IsSectionCalculationData is a method, not a property. Results are read back either as one item
 * or as read-only lists selected by calculation mode. An OnRecalculate event is exposed to
 * subscribers.
 */
using Prisarix.Acad;
using Prisarix.Acad.Objects;
using Prisarix.CAE.Model;
using Prisarix.CAE.Model.Markers;
using Prisarix.Common.Nets;
using Prisarix.Data;
using Prisarix.Electrica;
using static Prisarix.Electrica.ElPowerCalculator;
using Prisarix.Et;
using Prisarix.Kit.Reflection;
using Prisarix.ObjectLib.WireCommon.CaeFider.Calculation.Power;
using Prisarix.Studio.Tree;
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace Prisarix.SCS
{
	public interface IPowerCalcObject : IAcadObject, INode, IRefToDb, IItemContainerOwner, INotifyPropertyChanged, I3DObjectView, IMarkableObject, IExtensionableObject, ISaveObject, INetObject
	{
		bool IsSectionCalculationData();

		/// <summary>
		/// This single-item read takes a season in addition to the two modes that the matching list
		/// overload takes.
		/// </summary>
		EtPowerCalcItem GetPowerCalculation(PowerCalculationMode techEmergencyMode, PowerCalculationSeason season, CalcMode sectionEmergencyMode);
		IReadOnlyList<EtPowerCalcItem> GetPowerCalculations(CalcMode calculationMode);
		void SetSectionCalculationData(PowerCalculationItems calculationItems);
		void SetCalculationData(PowerCalculationItems calculationItems);

		/// <summary>
		/// This list overload differs from the one above by taking the technological or emergency
		/// mode as well as the section mode.
		/// </summary>
		IReadOnlyList<EtPowerCalcItem> GetPowerCalculations(PowerCalculationMode techEmergencyMode, CalcMode sectionEmergencyMode);

		event EventHandler OnRecalculate;
	}
}
