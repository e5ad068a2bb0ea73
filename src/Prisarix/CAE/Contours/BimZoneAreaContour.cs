/*
 * Describes a zone outline on a plan as a sealed specialisation of BimAreaContour that adds only
 * an identifier, three transparency flags and a fixed height. Setting Id trims the text and copies
 * it into CircleText, so the label shown on the contour follows the identifier. The three flags
 * default to true and carry dynamic filters, so the property page shows each one only for the
 * matching application type. DefineRectangle hands rectangle building to an extension method on
 * this contour.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using Prisarix.Acad;
using Prisarix.Acad.Ifaces.Contours;
using Prisarix.Acad.Localization;
using Prisarix.CAE.RoomsAndFloors;
using Prisarix.Kit.Reflection;
using Prisarix.Platform.Localization;
using static Prisarix.PlatformLocalizationDictionary;
using Prisarix.Reflection;
using Prisarix.Utils.Point3d;
using CaeLoc = Prisarix.CAE.Localization.CaeProjectLocalizationDictionary;
using CadToolLoc = Prisarix.Acad.Localization.CadToolwareLocalizationDictionary;

namespace Prisarix.CAE.Contours
{
	/// <summary>
	/// Zone outline. It matches the territory contour except for its type code, 129, and the order
	/// of its property categories.
	/// </summary>
	[UgoType(129, Text = CaeLoc.КонтурЗоны, Version = BimZoneAreaContour.Version, IsVisibleInUgoEditor = false, IsShowInPropPage = true)]
	[CategoryOrders(CadToolLoc.ОБЩИЕ, 1, CaeLoc.ЗвуковыеХарактеристики, 2, CaeLoc.ЗонаПротивопожарнойЗащиты, 3, CadToolLoc.ДОПОЛНИТЕЛЬНО, 4)]
	[DebuggerDisplay("ID: {Id}, Name: {Name}")]
	public sealed class BimZoneAreaContour : BimAreaContour, IBimZoneAreaContour
	{
		/// <summary>
		/// The UgoType attribute on the class reads this constant, so changing it changes the
		/// version recorded there.
		/// </summary>
		public const Int32 Version = 10;

		/// <summary>
		/// This starts as null, so Id returns null and CircleText is left alone until the setter
		/// first runs.
		/// </summary>
		private string _id;

		public BimZoneAreaContour(IAcadNet net) : base(net)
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
				// A null value throws, because Trim is called on it. The circle label always
				// mirrors the trimmed Id.
				_id = value.Trim();
				CircleText = _id;
			}
		}

		/// <summary>
		/// The CCTV and sound flags use the AppTypeIsOps filter, and the light flag uses
		/// AppTypeIsElectrica. Orders 120, 130 and 140 place them after Id at 100 within the same
		/// category.
		/// </summary>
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
		/// This is the same fixed height that the territory contour uses.
		/// </summary>
		public override Double Height => 50_000;
		/// <summary>
		/// This only forwards to the BuildRectangleAndAddToContour extension for this contour and
		/// returns its list of points unchanged.
		/// </summary>
		public List<Point3d> DefineRectangle() => this.BuildRectangleAndAddToContour();
	}
}
