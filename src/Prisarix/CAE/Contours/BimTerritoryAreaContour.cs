/*
 * A territory contour type registered under UgoType 128. It carries a trimmed identifier that also
 * appears as circle text, and three transparency flags that default to true. Each flag's
 * visibility in the property grid depends on a filter for the application type. The height is
 * fixed, and DefineRectangle builds a rectangle for the contour.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using Prisarix.Acad;
using Prisarix.Acad.Ifaces.Contours;
using Prisarix.Acad.Localization;
using Prisarix.CAE.Localization;
using Prisarix.CAE.RoomsAndFloors;
using Prisarix.Kit.Reflection;
using Prisarix.Platform.Localization;
using static Prisarix.PlatformLocalizationDictionary;
using Prisarix.Reflection;
using Prisarix.Utils.Point3d;

namespace Prisarix.CAE.Contours
{
	[UgoType(128, Text = CaeProjectLocalizationDictionary.КонтурТерритории, Version = BimTerritoryAreaContour.Version, IsVisibleInUgoEditor = false, IsShowInPropPage = true)]
	[DebuggerDisplay("ID: {Id}, Name: {Name}")]
	public sealed class BimTerritoryAreaContour : BimAreaContour, IBimTerritoryAreaContour
	{
		/// <summary>
		/// The UgoType attribute on this class reads this constant as its version.
		/// </summary>
		public const Int32 Version = 10;

		private string _id;

		public BimTerritoryAreaContour(IAcadNet net) : base(net)
		{
		}

		[UgoProperty]
		[PropertyOrder(100)]
		[Property(Visible = true, Text = CadToolwareLocalizationDictionary.ИДЕНТИФИКАТОР, Category = CadToolwareLocalizationDictionary.ОБЩИЕ)]
		public string Id
		{
			get => _id;
			set
			{
				// Leading and trailing whitespace is removed, so " A1 " is stored as "A1", and the
				// same trimmed value is shown as the circle text.
				_id = value.Trim();
				CircleText = _id;
			}
		}

		[Property(Text = CadToolwareLocalizationDictionary.ПрозрачнаДляТелевидения, Description = CadToolwareLocalizationDictionary.ПрозрачнаДляТелевидения__, Category = CadToolwareLocalizationDictionary.ОБЩИЕ, Visible = true)]
		[DynamicPropertyFilter(typeof(Project.PropertyVisible.PropertyVisible.AppTypeIsOps))]
		[PropertyOrder(120)]
		[UgoProperty]
		public override bool IsCctvTransparent { get; set; } = true;

		[Property(Text = CadToolwareLocalizationDictionary.ПрозрачнаДляЗвука, Description = CadToolwareLocalizationDictionary.ПрозрачнаДляЗвука__, Category = CadToolwareLocalizationDictionary.ОБЩИЕ, Visible = true)]
		[DynamicPropertyFilter(typeof(Project.PropertyVisible.PropertyVisible.AppTypeIsOps))]
		[PropertyOrder(130)]
		[UgoProperty]
		public override bool IsSoundTransparent { get; set; } = true;

		[Property(Text = CadToolwareLocalizationDictionary.ПрозрачнаДляСвета, Description = CadToolwareLocalizationDictionary.ПрозрачнаДляСвета__, Category = CadToolwareLocalizationDictionary.ОБЩИЕ, Visible = true)]
		[DynamicPropertyFilter(typeof(Project.PropertyVisible.PropertyVisible.AppTypeIsElectrica))]
		[PropertyOrder(140)]
		[UgoProperty]
		public override bool IsLightTransparent { get; set; } = true;

		/// <summary>
		/// The height is a constant and does not depend on the contour's geometry.
		/// </summary>
		public override Double Height => 50_000;
		/// <summary>
		/// Delegates to an extension method that builds a rectangle, adds it to this contour and
		/// returns its points.
		/// </summary>
		public List<Point3d> DefineRectangle() => this.BuildRectangleAndAddToContour();
	}
}
