/*
 * Wraps an OpsSchemaConfig and multiplies its numeric settings by the current paper scale once, at
 * construction. The scale service and the DB accessor are resolved from the platform container at
 * that moment, so the stored values do not follow later changes of paper or scale. The style name,
 * block name, layers, report type, the room flag and the device types are read unscaled from the
 * wrapped config each time they are used.
 */
using System.Collections.Generic;
using Prisarix.Acad;
using Prisarix.Acad.Interop.NativeComponent;
using Prisarix.Common.Guard;
using Prisarix.OPS.AddIn.Reports.SchemaReport.SchemaCreator;
using Prisarix.OPS.Reports.SchemaReport;
using Prisarix.Utils;

namespace Prisarix.OPS.AddIn.Reports.SchemaReport
{
	internal sealed class SchemaConfigWrp
	{
		public SchemaConfigWrp(OpsSchemaConfig conf)
		{
			// A null config throws before any service is resolved.
			ThrowIf.Variable.IsNull(conf, nameof(conf));
			RealConfig = conf;
			var cad = CwPlatform.ResolveNotNull<ICadDocumentScale>();
			var accessor = CwPlatform.ResolveNotNull<IAcadDBSetter>();
			// For example, a configured H of 8 at paper scale 2 is stored as H 16.
			// DistanceBetweenPage, D1, D2 and the font heights are scaled the same way.
			double scale = cad.GetPaperScale(accessor.GetCurrentPaperId());
			W = conf.W * scale;
			W1 = conf.W1 * scale;
			W3 = conf.W3 * scale;
			W4 = conf.W4 * scale;
			W5 = conf.W5 * scale;
			W7 = conf.W7 * scale;
			Ws = conf.Ws * scale;
			H = conf.H * scale;
			H1 = conf.H1 * scale;
			H2 = conf.H2 * scale;
			H3 = conf.H3 * scale;
			H4 = conf.H4 * scale;
			H5 = conf.H5 * scale;
			StepShortCircDevX = conf.StepShortCircDevX * scale;
			StepShortCircDevY = conf.StepShortCircDevY * scale;
			DistanceBetweenPage = conf.DistanceBetweenPage * scale;
			D1 = conf.D1 * scale;
			D2 = conf.D2 * scale;
			FontHeight = conf.FontHeight * scale;
			StyleName = conf.StyleName;
			NoteFontHeight = conf.NoteFontHeight * scale;
			NoteHeight = conf.NoteHeight * scale;
		}

		public double W { get; }
		public double W1 { get; }
		/// <summary>
		/// W2 is not taken from the config. It stays 0 until a caller sets it, and the value set is
		/// used as given, with no scaling.
		/// </summary>
		public double W2 { get; set; }
		public double W3 { get; }
		public double W4 { get; }
		public double W5 { get; }
		/// <summary>
		/// W6 is whatever is left of W after the other parts are taken away, worked out on each
		/// read. For example, W 100 with W1+W2+Ws+W3+W4+W5+W7 = 80 gives W6 = 20. If the parts sum
		/// to more than W, the result is negative.
		/// </summary>
		public double W6 => W - (W1 + W2 + Ws + W3 + W4 + W5 + W7);
		public double W7 { get; }
		public double Ws { get; }
		public double DistanceBetweenPage { get; }
		public double H { get; }
		public double H1 { get; }
		public double H2 { get; }
		public double H3 { get; }
		public double H4 { get; }
		public double H5 { get; }
		public double D1 { get; }
		public double D2 { get; }
		public double StepShortCircDevX { get; }
		public double StepShortCircDevY { get; }
		public string BlockName => RealConfig.BlockName;
		public OpsSchemaLayerSettings TrainLayer => RealConfig.TrainLayer;
		public OpsSchemaLayerSettings RadioTrainLayer => RealConfig.RadioTrainLayer;
		public OpsSchemaLayerSettings OutputTrainLayer => RealConfig.OutputTrainLayer;
		public OpsSchemaLayerSettings InterfaceLayer => RealConfig.InterfaceLayer;
		public OpsSchemaLayerSettings RadioInterfaceLayer => RealConfig.RadioInterfaceLayer;
		public OpsSchemaLayerSettings ElectricLayer => RealConfig.ElectricLayer;
		public OpsSchemaLayerSettings PortLayer => RealConfig.PortLayer;
		public OpsSchemaLayerSettings EquipmentLayer => RealConfig.EquipmentLayer;
		public OpsSchemaLayerSettings ShellLayer => RealConfig.ShellLayer;
		public OpsSchemaLayerSettings RoomLayer => RealConfig.RoomLayer;
		/// <summary>
		/// The wrapped config is kept private, so callers see only the scaled values and the
		/// pass-through members.
		/// </summary>
		private OpsSchemaConfig RealConfig { get; }
		public double FontHeight { get; }
		public string StyleName { get; }
		public double NoteHeight { get; }
		public double NoteFontHeight { get; }
		public OpsSchemaReportType ReportType => RealConfig.ReportType;
		public bool IsDrawRooms => RealConfig.IsDrawRooms;


		internal List<OpsSchemaDeviceType> GetDeviceTypes()
		{
			return RealConfig.GetDeviceTypes();
		}


	}
}
