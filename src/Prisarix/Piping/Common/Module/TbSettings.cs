/*
 * Holds project settings shared by the piping modules, for the property grid and for
 * serialization. Two properties store nothing in the instance. Room layer visibility reads and
 * writes the building model service. The pipe reserve percentage converts to and from the static
 * multiplier on DbPipeRef. Setting either property therefore changes a value shared by every user
 * of it.
 */
using System;
using Prisarix.CAE.Localization;
using Prisarix.Piping.Common.BuildingModel;
using Prisarix.Piping.Common.Localization;
using Prisarix.PipingDB.Localization;
using Prisarix.Reflection;
using Prisarix.Studio.Attributes;
using Prisarix.Utils;
using Prisarix.WS.DbObjects;
using SettingsService = Prisarix.Settings.ISettingsService;

namespace Prisarix.Piping.Common.Module
{
	public abstract class TbSettings
	{
		protected TbSettings()
		{
			this.DefaultFloorHeight = 3300;
			// Goes through the setter, so constructing any settings object resets the shared pipe
			// multiplier to 1 + 10/100 = 1.1.
			this.AssuranceFactor = 10;
		}

		[Serialize]
		[PropertyOrder(110)]
		[Property(Text = CaeProjectLocalizationDictionary.DefaultFloorHeight, Category = CaeProjectLocalizationDictionary.ProjectSettingsCategoryName,
			Description = PipingCommonLocalizationDictionary.ВысотаЭтажаПоУмолчанию)]
		public double DefaultFloorHeight { get; set; }

		[Serialize]
		[PropertyOrder(120)]
		[Property(Text = PipingCommonLocalizationDictionary.ВыводитьАрматуруВАксонометрии, Category = CaeProjectLocalizationDictionary.ProjectSettingsCategoryName,
			Description = PipingCommonLocalizationDictionary.ВзависимостиОтЗначенияПараметраИгнорируетАрматуруПриПостроенииАксонометрии)]
		public bool UseFixtureInAcson { get; set; }

		[Serialize]
		[PropertyOrder(125)]
		[Property(Text = PipingCommonLocalizationDictionary.ВидимостьСлояПомещенийВ3DМодели, Category = CaeProjectLocalizationDictionary.ProjectSettingsCategoryName)]
		public bool RoomLayerVisibleIn3D
		{
			get { return CwPlatform.ResolveNotNull<IBuildingModelService>().RoomLayerVisibleIn3D; }
			set { CwPlatform.ResolveNotNull<IBuildingModelService>().RoomLayerVisibleIn3D = value; }
		}

		[Serialize]
		[Property(Text = PipingCommonLocalizationDictionary.ЗапасТруб__, Category = PipingDBLocalizationDictionary.ProjectSettingsCategoryName,
			Description = PipingCommonLocalizationDictionary.ЗапасТрубВСпецификации__)]
		public double AssuranceFactor
		{
			// Shows the multiplier as a percentage rounded to two places, so a multiplier of 1.15
			// reads as 15.
			get { return Math.Round((DbPipeRef.AssuranceFactorStatic - 1) * 100.0, 2); }
			set
			{
				// Clamps the value to 0..500 percent, so -5 gives a multiplier of 1 and 600 gives
				// 6.
				if(value < 0)
				{
					value = 0;
				}

				if(value > 500)
				{
					value = 500;
				}

				DbPipeRef.AssuranceFactorStatic = 1 + value / 100.0;
			}
		}
	}
}
