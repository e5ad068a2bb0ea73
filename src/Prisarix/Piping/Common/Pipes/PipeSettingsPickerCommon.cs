/*
 * Moves pipe settings between the property page, drawn traces and remembered menu entries. Each
 * access to PipeSettings asks the factory again for the current instance. SetDataToTrace writes
 * heights, tubes and layout into a new trace, then moves the shared route options on so the next
 * trace starts where this one ended. GetParamsFromObject fills the settings from a plan object
 * through the registered setters. SetLastUsedData saves a copy of the settings that
 * SetFromLastUsedData can restore.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Prisarix.Acad;
using Prisarix.Acad.FloatingPropertyPage;
using Prisarix.Acad.SlopeTraceKit;
using Prisarix.CAE.Module;
using Prisarix.CAE.Module.TraceRouter;
using Prisarix.Common.Guard;
using Prisarix.Extensions;
using Prisarix.Heating.Nets.PipeSettings;
using Prisarix.Piping.Common.WaterSystems;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;
using Prisarix.Utils;

namespace Prisarix.Piping.Common.Pipes
{
	[Component]
	public class PipeSettingsPickerCommon : IPipeSettingsPickerCommon, ITraceDataSetter
	{
		private readonly IPipeSettingsFactory _pipeSettingsFactory;
		public PipeSettings PipeSettings => _pipeSettingsFactory.GetCurrent();
		public List<IPipeSettingsSetter> SettingsSetters { get; } = new List<IPipeSettingsSetter>();
		public PipeSettingsPickerCommon(IPipeSettingsFactory pipeSettingsFactory)
		{
			Guard.ThrowIf.Argument.IsNull(pipeSettingsFactory, nameof(pipeSettingsFactory));
			_pipeSettingsFactory = pipeSettingsFactory;
			// Setters are tried in this order, and the first one whose source type matches the
			// object is used.
			SettingsSetters.Add(new SettingsSetterFromTrace());
			SettingsSetters.Add(new SettingsSetterFromStandPipe());
		}
		public void SetDataToTrace(ITraceObject traceWo)
		{
			if (!(traceWo is TbTrace trObject))
			{
				return;
			}

			trObject.FirstPointHeight = PipeSettings.TraceRouteOptions.FirstPointHeight;

			// The last height depends on the slope mode; an unknown mode throws
			// ArgumentOutOfRangeException.
			switch (PipeSettings.DrawSlopeMode)
			{
				case DrawSlopeMode.Horizontal:
					trObject.LastPointHeight = PipeSettings.TraceRouteOptions.FirstPointHeight;
					break;
				case DrawSlopeMode.SlopeBySlopePercent:
					trObject.LastPointHeight = CalcLastPointHeight(trObject.Length, trObject.FirstPointHeight,
					                                               PipeSettings.TraceRouteOptions.Slope);
					break;
				case DrawSlopeMode.SlopeByEndHeight:
				case DrawSlopeMode.SlopeByHeight:
					trObject.LastPointHeight = PipeSettings.TraceRouteOptions.LastPointHeight;
					break;
				default:
					throw new ArgumentOutOfRangeException();
			}
			trObject.CopyThreads(PipeSettings.ThreadsProperties);

			trObject.SchemaVisualization = PipeSettings.SchemaVisualization;
			trObject.TwinTubeLayout = PipeSettings.TwinTubeLayout;
			trObject.DistanceBetweenTubes = PipeSettings.DistanceBetweenTubes;
			trObject.SetThreadIds();
			// Heights that differ by more than the epsilon mark the trace as sloped; equal heights
			// leave the flag as it was.
			if (!trObject.FirstPointHeight.EqualsWithEpsilon(trObject.LastPointHeight))
			{
				trObject.SlopeOrHorizontal = SlopeOrHorizontal.Slope;
			}

			foreach (var thread in trObject.Threads)
			{
				thread.SaveMe();
			}

			trObject.UpdateView(false);
			trObject.SaveMe();
			// Moves the shared options by this trace's rise so the next trace continues from its
			// end. Example: first 0 and last 300 in end-height mode turn the options into last 600
			// and first 300.
			PipeSettings.TraceRouteOptions.LastPointHeight += trObject.LastPointHeight - PipeSettings.TraceRouteOptions.FirstPointHeight;
			PipeSettings.TraceRouteOptions.FirstPointHeight = trObject.LastPointHeight;
		}

		/// <summary>
		/// Treats slope as an angle in degrees and adds tan(slope * pi / 180) * length to the first
		/// height. Slope 45, length 1000 and first height 0 give 1000.
		/// </summary>
		private static double CalcLastPointHeight(double length, double firstPointHeight, double slope)
		{
			return firstPointHeight + Math.Tan(Math.PI * slope / 180) * length;
		}

		public void GetParamsFromObject(IAcadObject acadObject)
		{
			// When no setter matches the object, the settings stay unchanged.
			var setter = SettingsSetters.FirstOrDefault(s => s.FromObjType.IsInstanceOfType(acadObject));
			setter?.SetDataToSettings(PipeSettings, acadObject);
		}
		
		public void SetLastUsedData(LastSelectedMenuItem data)
		{
			if (!(data is LastUsedPipeOptionsItem pipeOptions))
			{
				return;
			}
			
			pipeOptions.DistanceBetweenTubes = PipeSettings.DistanceBetweenTubes;
			pipeOptions.SchemaVisualization = PipeSettings.SchemaVisualization;
			pipeOptions.TraceTubeCount = PipeSettings.TraceTubeCount;
			pipeOptions.TwinTubeLayout = PipeSettings.TwinTubeLayout;
			// Rebuilt with one entry per tube so that SetFromLastUsedData can copy the ids back by
			// index.
			pipeOptions.ThreadsOptions.Clear();
			for (var i = 0; i < PipeSettings.ThreadsProperties.Count; i++)
			{
				pipeOptions.ThreadsOptions.Add(new LastUsedThreadOptionsItem());
				pipeOptions.ThreadsOptions[i].ConfigurationId = PipeSettings.ThreadsProperties[i].ConfigurationId;
			}
		}

	}
}
