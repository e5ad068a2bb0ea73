/*
 * Base set of read-only property-grid values for a canal segment: heights, slope, filling figures,
 * length, marking and a thread id. The two heights, the slope and the filling are rounded to two
 * decimals when set, so the grid shows and returns the rounded number. LengthMm is derived from
 * Length on each read.
 */
using Prisarix.Acad.Localization;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Reflection;
using System;
using System.ComponentModel;

namespace Prisarix.SCS
{
	public abstract class ScsCanalSegmentProperties
	{
		private double _lowestPointHeight;
		private double _highestPointHeight;
		private double _slopeDegree;
		private double _filling;

		[PropertyOrder(100)]
		[Property(Text = PlatformLocalizationDictionary.PROP_LOWEST_POINT_HEIGHT, Category = PlatformLocalizationDictionary.CATEGORY_PARAMETERS, ReadOnly = true)]
		public double LowestPointHeight
		{
			get => _lowestPointHeight;
			// Example: setting 1.23456 stores 1.23. Math.Round rounds a midpoint to even, so 0.125
			// becomes 0.12.
			set => _lowestPointHeight = Math.Round(value, 2);
		}

		[PropertyOrder(101)]
		[Property(Text = PlatformLocalizationDictionary.PROP_HIGHEST_POINT_HEIGHT, Category = PlatformLocalizationDictionary.CATEGORY_PARAMETERS, ReadOnly = true)]
		public double HighestPointHeight
		{
			get => _highestPointHeight;
			set => _highestPointHeight = Math.Round(value, 2);
		}

		[PropertyOrder(102)]
		[Property(Text = CadToolwareLocalizationDictionary.PROP_SLOPE_DEGREE, Category = PlatformLocalizationDictionary.CATEGORY_PARAMETERS, ReadOnly = true)]
		public double SlopeDegree
		{
			get => _slopeDegree;
			set => _slopeDegree = Math.Round(value, 2);
		}

		[PropertyOrder(200)]
		[Property(Text = WireCommonLocalizationDictionary.FIELD_FILING, Category = WireCommonLocalizationDictionary.CATEGORY_CANAL_FILLING, ReadOnly = true)]
		public double Filling
		{
			get => _filling;
			set => _filling = Math.Round(value, 2);
		}

		[PropertyOrder(201)]
		[Property(Text = WireCommonLocalizationDictionary.FIELD_COUNT, Category = WireCommonLocalizationDictionary.CATEGORY_CANAL_FILLING, ReadOnly = true)]
		public int CablesCount { get; set; }

		[PropertyOrder(202)]
		[Property(Text = WireCommonLocalizationDictionary.FIELD_CABLES_SQUARE, Category = WireCommonLocalizationDictionary.CATEGORY_CANAL_FILLING, ReadOnly = true)]
		public double CablesSquare { get; set; }

		[Property(Text = WireCommonLocalizationDictionary.PROP_TRACE_LENGTH_M, Category = PlatformLocalizationDictionary.CATEGORY_PARAMETERS)]
		public double Length { get; set; }

		[Property(Text = WireCommonLocalizationDictionary.PROP_TRACE_LENGTH_MM, Category = PlatformLocalizationDictionary.CATEGORY_PARAMETERS)]
		public double LengthMm => Math.Round(Length * 1000);

		[Property(Text = PlatformLocalizationDictionary.FIELD_MARKING, Category = PlatformLocalizationDictionary.CATEGORY_ADDITIONAL, ReadOnly = true)]
		public string TraceMarking { get; set; } = string.Empty;

		[Property(Text = PlatformLocalizationDictionary.PROP_POINTER_THREAD_ID, Category = PlatformLocalizationDictionary.CATEGORY_PARAMETERS)]
		public string ThreadId { get; set; } = string.Empty;
	}
}
