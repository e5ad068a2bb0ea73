/*
 * Defines a water-gauge fixture on top of TbRegulationFixtureBase. It adds hydraulic UGO
 * properties: two head-loss limits (defaults 5 and 10), the meter design and a loop-line flag. A
 * new object starts with DbId -1, and EmptyDbRef supplies DbWaterGauge's empty reference.
 */
using System;
using Prisarix.Acad;
using Prisarix.Acad.Ifaces;
using Prisarix.Acad.Ugo;
using Prisarix.CAE;
using Prisarix.CAE.Localization;
using Prisarix.CAE.Module.BuildingModel.RoomServices;
using Prisarix.Data;
using static Prisarix.Data.AddIn;
using Prisarix.Studio.DocCore;
using Prisarix.Kit;
using Prisarix.PipingDB;
using Prisarix.PipingDB.Localization;
using Prisarix.Reflection;
using Prisarix.Studio.Tree;
using System.ComponentModel;
using Prisarix.Acad.Objects;
using Prisarix.CAE.Model.Markers;
using Prisarix.Platform.Localization;
using Prisarix.Piping.Common.Fixture;
using Prisarix.Piping.Common.Localization;
using Prisarix.WS.DbObjects;
using Prisarix.Piping.Common.Ifaces;
using Prisarix.Piping.Common.Equipment;

namespace Prisarix.WS
{
	[NoteTable(Text = PipingDBLocalizationDictionary.ВодомерныйУзел)]
	[UgoType(6013, Text = PipingDBLocalizationDictionary.ВодомерныйУзел, Version = 15)]
	public sealed class TbWaterGouge : TbRegulationFixtureBase, IWaterGauge
	{
		/// <summary>
		/// The new modifier hides the base class Version, so code that reads Version through the
		/// base type sees the base value.
		/// </summary>
		public new const int Version = 15;
					
		[UgoProperty, PropertyOrder(305), Property(Text = PipingCommonLocalizationDictionary.МаксимальноДопустимаяПотеряНапора_М, Category = PlatformLocalizationDictionary.Гидравлика)]
		public double MaxHeadLoss { get; set; } = 5;

		[UgoProperty, PropertyOrder(306), Property(Text = PipingCommonLocalizationDictionary.МаксимальноДопустимаяПотеряНапораПриПожаротушении_М, Category = PlatformLocalizationDictionary.Гидравлика)]
		public double MaxHeadLossFire { get; set; } = 10;

		[UgoProperty, PropertyOrder(307), Property(Text = PlatformLocalizationDictionary.Гидравлика, Category = PlatformLocalizationDictionary.Гидравлика)]
		public WaterMeterDesign WaterMeterDesign { get; set; }
					
		[UgoProperty, PropertyOrder(310), Property(Text = PipingCommonLocalizationDictionary.ОбводнаяЛиния, Category = PlatformLocalizationDictionary.Гидравлика, Description = PipingCommonLocalizationDictionary._Да_ЕслиВодомерныйУзелИмеетОбводнуюЛиниюНаСлучайПожара_)]
		public bool LoopLine { get; set; }


		public TbWaterGouge(IAcadNet net) : base(net)
		{
			DbId = -1;
		}

		/// <summary>
		/// The database reference used when no real record is bound.
		/// </summary>
		protected override IDbObject EmptyDbRef()
		{
			return DbWaterGauge.EmptyObjRef;
		}

		/// <summary>
		/// An empty id is returned for every water gauge.
		/// </summary>
		public override string MarkVariantId => string.Empty;
	}
}
