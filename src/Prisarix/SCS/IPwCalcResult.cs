/*
 * Holds power calculation result values as read-write doubles, plus one boolean flag. A second
 * set, suffixed Normal, repeats most of the values. The members marked UgoProperty include the
 * whole Normal set. Only UpperDeltaU and PhaseDisbalance also carry report field captions.
 */
using Prisarix.Acad;
using Prisarix.Electrica.Reports.ShellReport;
using Prisarix.ObjectLib.WireCommon.Db.Localization;

namespace Prisarix.SCS
{
	public interface IPwCalcResult
	{
		/// <summary>
		/// The eight values from here to Sc carry no attributes, unlike their Normal counterparts
		/// below.
		/// </summary>
		double Pinst { get; set; }
		double Pcalc { get; set; }
		double Icalc { get; set; }
		double CosPhi { get; set; }
		double Istart { get; set; }
		double Sa { get; set; }
		double Sb { get; set; }
		double Sc { get; set; }
		/// <summary>
		/// The report caption for this value comes from the ANGLE localization key.
		/// </summary>
		[ElShellReportField(Text = WireCommonLocalizationDictionary.ANGLE)]
		[UgoProperty]
		double UpperDeltaU
		{
			get;
			set;
		}
		[ElShellReportField(Text = WireCommonLocalizationDictionary.PhaseDisbalancePercent)]
		[UgoProperty]
		double PhaseDisbalance
		{
			get;
			set;
		}

		// Свойства для цепей "нормали" 
		[UgoProperty]
		double PinstNormal { get; set; }
		[UgoProperty]
		double PcalcNormal { get; set; }
		[UgoProperty]
		double IcalcNormal { get; set; }
		[UgoProperty]
		double CosPhiNormal { get; set; }
		[UgoProperty]
		double IstartNormal { get; set; }
		[UgoProperty]
		double SaNormal { get; set; }
		[UgoProperty]
		double SbNormal { get; set; }
		[UgoProperty]
		double ScNormal { get; set; }
		[UgoProperty]
		double PhaseDisbalanceNormal { get; set; }

		/// <summary>
		/// The only non-numeric member, also marked UgoProperty.
		/// </summary>
		[UgoProperty]
		bool IsDistributionNet { get; set; }
	}
}
