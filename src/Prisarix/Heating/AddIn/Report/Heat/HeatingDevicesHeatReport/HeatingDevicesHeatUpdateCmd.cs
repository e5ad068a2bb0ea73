/*
 * Builds one heating-device heat report per calculated network. DoImpl runs a full virtual heating
 * calculation and passes the result to the inherited BuildDocument. NetworkHeader and
 * ProcessNetwork override base members to supply a network's header row and its device rows. For
 * each network, ProcessNetwork creates a child report document, names it, fills it with one record
 * per device and saves it beside the current document.
 */
using Prisarix.CAE;
using Prisarix.CAE.Report._Common;
using Prisarix.Heating.AddIn.Localization;
using Prisarix.Heating.AddIn.Report.Hydralic.RingHydralicParams;
using Prisarix.Heating.Nets.Calc;
using Prisarix.Heating.Nets.Calc.IFaces;
using Prisarix.Heating.Nets.Calc.HeatingCalculatorRealizations;
using static Prisarix.OS;
using Prisarix.Platform.Localization;
using Prisarix.Platform.PlatformIfaces;
using Prisarix.Studio;
using Prisarix.Studio.Core;
using Prisarix.Studio.DocCore;
using Prisarix.Studio.Solution;
using Prisarix.Utils;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Prisarix.Heating.AddIn.Report.Heat.HeatingDevicesHeatReport
{
	[Component]
	public sealed class HeatingDevicesHeatUpdateCmd : HeatingHydralicUpdateCmd<Hydralic.HeatingDevicesHeatReport>, IHeatingDevicesHeatUpdateCmd
	{
		public HeatingDevicesHeatUpdateCmd(ICaeApplication caeApplication, IMessageBox messageBoxOutput, IHydralicVirtualHeatingCalculator virtualHeatingCalculator, IDocReportSettingsService docReportSettings) : base(caeApplication, messageBoxOutput, virtualHeatingCalculator, docReportSettings)
		{
		}

		/// <summary>
		/// Puts the header text into both Number and Label and leaves the other columns empty.
		/// </summary>
		protected override object NetworkHeader(string header)
		{
			return new HeatingDevicesHeatRecord()
			{
				Number = header,
				Label = header,
			};
		}

		protected override IEnumerable<object> ProcessNetwork(IHeatingCalcNetwork network)
		{
			// The child document is created before the type check below, so it exists even when
			// the method returns an empty list.
			IDocument doc = CreateChild(CaeApplication.Studio.DocTypes[typeof(Hydralic.HeatingDevicesHeatReport)], Document, DocumentObject.ConfigItem);
			var heatReport = doc.Object as Hydralic.HeatingDevicesHeatReport;
			if (heatReport == null) return new List<object>();

			// Both names come from localized format strings. The folder string gets the current
			// document's folder and the network name; the file name gets the network name and the
			// current document's extension.
			var folder = string.Format(HtAddinLocalizationDictionary._0__Сеть_1_.GetLocalizedString(), Path.GetDirectoryName(Document.Path), network.Name);
			var fname = string.Format(HtAddinLocalizationDictionary.Сеть_0__1.GetLocalizedString(), network.Name, Path.GetExtension(Document.Path));
			var path = PathCombiner.Combine(folder, fname);
			// The document title is the file name of the save path without its extension.
			doc.Text = Path.GetFileNameWithoutExtension(path);

			var calcDevs = network.ModelObjects.OfType<IHeatingCalcDeviceModelObject>().ToList();
			// Devices are ordered with the CompareTo of their Number before records are built, so
			// rows follow device numbering.
			calcDevs.InsertionSort((obj1, obj2) => obj1.Number.CompareTo(obj2.Number));

			var records = new List<object>();
			records.AddRange(calcDevs.Select(calcDevice => { return new HeatingDevicesHeatRecord(calcDevice); }).ToList());
			// The same records list is built into the report, saved to path and then returned to
			// the caller.
			heatReport.Report = new DocBuilder().BuildDocument(records, GetPattern(), DocumentTypeName);
			heatReport.OnChange();
			doc.SaveAs(path);
			return records;
		}

        public override void DoImpl()
        {
            // The networks come from a FullVirtualHeatingCalculator resolved through CwPlatform,
            // not from the calculator passed to the constructor.
            BuildDocument(CwPlatform.ResolveNotNull<FullVirtualHeatingCalculator>().CalcNet());
        }
    }
}
