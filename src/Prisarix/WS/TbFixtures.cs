/*
 * Maps fixture enum values to database types, UGO types and display names. The static constructor
 * builds the Types cache once, from the fixture list for the current application type. Each
 * display name in it comes from the data assembly's type description through RetriveTypeName. Name
 * lookups and the vertical-type lists read only that cache, while the type mappings are fixed
 * switch and if chains. A fixture counts as vertical when its enum field has no
 * NotVerticalAttribute.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Prisarix.Acad;
using Prisarix.Acad.Ugo;
using Prisarix.CAE.Localization;
using Prisarix.Data;
using static Prisarix.Data.AddIn;
using Prisarix.Piping.Common.Fitting;
using Prisarix.Piping.Common.Fixture;
using Prisarix.PipingDB;
using Prisarix.PipingDB.Environment;
using Prisarix.PipingDB.Valves;
using Prisarix.Platform.Localization;
using Prisarix.Studio;
using Prisarix.Studio.Utils;
using Prisarix.WS.DbObjects;
using Prisarix.WS.Equipment;

namespace Prisarix.WS
{
	/// <summary>
	/// Every member is static.
	/// </summary>
	public sealed class TbFixtures
	{
		/// <summary>
		/// Вертикальный это УГО, модель которого инициализирована в направлении Z, а не в направлении X
		/// </summary>
		public static bool IsVerticalFixture(TbFixtureType fixtureType)
		{
			// Needs a named enum member: GetField looks up the field by the value's ToString text.
			return !fixtureType.GetType().GetField(fixtureType.ToString()).GetCustomAttributes(typeof(NotVerticalAttribute), false).Any();
		}


		public static IEnumerable<string> VerticalTypesNames
		{
			get
			{
				// Yields only the types cached for the current application type.
				return Types.Where(pair => IsVerticalFixture(pair.Key)).Select(pair => pair.Value);
			}
		}


		public static IEnumerable<TbFixtureType> VerticalTypesEnums
		{
			get
			{
				return Types.Where(pair => IsVerticalFixture(pair.Key)).Select(pair => pair.Key);
			}
		}

		/// <summary>
		/// Filled once by the static constructor and only read afterwards.
		/// </summary>
		private static readonly Dictionary<TbFixtureType, string> Types = new Dictionary<TbFixtureType, string>();

		static TbFixtures()
		{
			// Dictionary.Add throws on a duplicate key. Each list in GetFixtureTypes has each
			// value once, and None is included with the undefined-object name.
			foreach (var pair in GetFixtureTypes().Select(value => new
			{
				Type = value,
				TypeName = RetriveTypeName(value)
			}))
			{
				Types.Add(pair.Type, pair.TypeName);
			}
		}


		public static string RetriveTypeName(TbFixtureType ctype)
		{
			var type = GetTypeByEnum(ctype);

			// A value with no database type, such as None, gets the localized undefined-object
			// text.
			if (type == null)
			{
				return CaeProjectLocalizationDictionary.НеопределенныйОбъект.GetLocalizedString();
			}

			// A missing database, data assembly or type description also falls back to the
			// undefined-object text.
			var assembly = Prisarix.Data.AddIn.DataBase?.GetDataAssembly(type.Assembly);

			var dataType = assembly?.DataTypes[type];

			return dataType != null ? dataType.Text : CaeProjectLocalizationDictionary.НеопределенныйОбъект.GetLocalizedString();
		}


		public static string GetTypeNameByEnum(TbFixtureType key)
		{
			string typeName;
			// Values that are not cached for the current application type get the undefined-object
			// text.
			return Types.TryGetValue(key, out typeName) ? typeName : CaeProjectLocalizationDictionary.НеопределенныйОбъект.GetLocalizedString();
		}


		public static TbFixtureType GetEnumByTypeName(string name)
		{
			// This is a linear search that returns the first match, and an unknown name gives
			// None. The undefined-object text can be stored under several keys, because None and
			// any type without a description both get it, so searching for that text may return
			// any of them.
			foreach (var pair in Types)
			{
				if (pair.Value == name)
				{
					return pair.Key;
				}
			}

			return TbFixtureType.None;
		}


		/// <summary>
		/// Получить перечисление типов арматуры
		/// </summary>
		private static IEnumerable<TbFixtureType> GetFixtureTypes()
		{
			// Any other application type gets an empty list. Types then stays empty, the vertical
			// lists are empty, and every name lookup gives the undefined-object text.
			switch (ApplicationInformation.ApplicationType)
			{
				case ApplicationTypeEnum.CAD:
					return new[]
						   {
							   TbFixtureType.None, TbFixtureType.Bolt, TbFixtureType.Cleanout, TbFixtureType.CleanoutEnd, TbFixtureType.HeadRegulator,
							   TbFixtureType.Muff, TbFixtureType.Gag, TbFixtureType.Sump, TbFixtureType.Tap, TbFixtureType.Valve,
							   TbFixtureType.Manometer, TbFixtureType.BranchPipe, TbFixtureType.WaterGauge, TbFixtureType.Pump, TbFixtureType.FireControllerFixture, TbFixtureType.SpecialEquipement, TbFixtureType.Thermometer, TbFixtureType.VibrationCompensator
						   };

				case ApplicationTypeEnum.FireSafety:
					return new[]
						   {
							   TbFixtureType.None, TbFixtureType.Bolt, TbFixtureType.Muff, TbFixtureType.Gag, TbFixtureType.Valve, TbFixtureType.Tap, TbFixtureType.WaterGauge,
							   TbFixtureType.Pump, TbFixtureType.SpecialEquipement, TbFixtureType.Manometer, TbFixtureType.Thermometer,
                               TbFixtureType.VibrationCompensator
						   };
			}

			return new TbFixtureType[0];
		}


		public static Type GetTypeByEnum(TbFixtureType fixtureType)
		{
			// TapMaevski has no case here and falls to default null, although GetUgoTypeByEnum
			// maps it to Tap.
			switch (fixtureType)
			{
				case TbFixtureType.None:
					return null;

				case TbFixtureType.Bolt:
					return typeof(DbBolt);

				case TbFixtureType.Cleanout:
					return typeof(DbCleanout);

				case TbFixtureType.CleanoutEnd:
					return typeof(DbCleanoutEnd);

				case TbFixtureType.HeadRegulator:
					return typeof(DbHeadRegulator);

				case TbFixtureType.Muff:
					return typeof(DbMuff);

				case TbFixtureType.Gag:
					return typeof(DbGag);

				case TbFixtureType.Sump:
					return typeof(DbSump);

				case TbFixtureType.Tap:
					return typeof(DbTap);

				case TbFixtureType.Valve:
					return typeof(DbValve);

				case TbFixtureType.Manometer:
					return typeof(DbManometer);

				case TbFixtureType.BranchPipe:
					return typeof(DbBranchPipe);

				case TbFixtureType.WaterGauge:
					return typeof(DbWaterGauge);

				case TbFixtureType.Pump:
					return typeof(DbPump);

				case TbFixtureType.FireControllerFixture:
					return typeof(DbFireControllerFixture);

				case TbFixtureType.SpecialEquipement:
					return typeof(DbSpecialEquipement);

				case TbFixtureType.Thermometer:
					return typeof(DbThermometer);

                case TbFixtureType.VibrationCompensator:
			        return typeof (DbVibrationCompensator);

                default:
					return null;
			}
		}

		public static TbFixtureType GetEnumByType(Type fixtureType)
		{
			// Types are compared exactly, so subclasses of these database types give None.
			if (fixtureType == typeof(DbBolt))
			{
				return TbFixtureType.Bolt;
			}

			if (fixtureType == typeof(DbCleanout))
			{
				return TbFixtureType.Cleanout;
			}

			if (fixtureType == typeof(DbCleanoutEnd))
			{
				return TbFixtureType.CleanoutEnd;
			}

			if (fixtureType == typeof(DbHeadRegulator))
			{
				return TbFixtureType.HeadRegulator;
			}

			if (fixtureType == typeof(DbMuff))
			{
				return TbFixtureType.Muff;
			}

			if (fixtureType == typeof(DbGag))
			{
				return TbFixtureType.Gag;
			}

			if (fixtureType == typeof(DbSump))
			{
				return TbFixtureType.Sump;
			}

			if (fixtureType == typeof(DbTap))
			{
				return TbFixtureType.Tap;
			}

			if (fixtureType == typeof(DbValve))
			{
				return TbFixtureType.Valve;
			}

			if (fixtureType == typeof(DbManometer))
			{
				return TbFixtureType.Manometer;
			}

			if (fixtureType == typeof(DbBranchPipe))
			{
				return TbFixtureType.BranchPipe;
			}

			if (fixtureType == typeof(DbWaterGauge))
			{
				return TbFixtureType.WaterGauge;
			}

			if (fixtureType == typeof(DbPump))
			{
				return TbFixtureType.Pump;
			}

			if (fixtureType == typeof(DbFireControllerFixture))
			{
				return TbFixtureType.FireControllerFixture;
			}

			if (fixtureType == typeof(DbSpecialEquipement))
			{
				return TbFixtureType.SpecialEquipement;
			}

			if (fixtureType == typeof(DbThermometer))
			{
				return TbFixtureType.Thermometer;
			}

            if (fixtureType == typeof(DbVibrationCompensator))
		    {
                return TbFixtureType.VibrationCompensator;
		    }

			// Из старой базы
			if (fixtureType == typeof(SpecialEquipement))
			{
				return TbFixtureType.SpecialEquipement;
			}

			return TbFixtureType.None;
		}

		public static Type GetUgoTypeByEnum(TbFixtureType fixtureType)
		{
			switch (fixtureType)
			{
				case TbFixtureType.None:
					return null;

				// Some UGO types are named differently from their enum values: Bolt maps to Gate,
				// Muff to Reducer and WaterGauge to VerticalWaterCouge.
				case TbFixtureType.Bolt:
					return typeof(Gate);

				case TbFixtureType.Cleanout:
					return typeof(Cleanout);

				case TbFixtureType.CleanoutEnd:
					return typeof(CleanoutEnd);

				case TbFixtureType.HeadRegulator:
					return typeof(HeadRegulator);

				case TbFixtureType.Muff:
					return typeof(Reducer);

				case TbFixtureType.Gag:
					return typeof(Gag);

				case TbFixtureType.Sump:
					return typeof(Sump);

				case TbFixtureType.Tap:
				case TbFixtureType.TapMaevski:
					return typeof(Tap);

				case TbFixtureType.Valve:
					return typeof(Valve);

				case TbFixtureType.WaterGauge:
					return typeof(VerticalWaterCouge);

				case TbFixtureType.Pump:
					return typeof(Pump);

				case TbFixtureType.FireControllerFixture:
					return typeof(FireControllerFixture);

				case TbFixtureType.BranchPipe:
					return typeof(BranchPipe);

				case TbFixtureType.Thermometer:
					return typeof(Thermometer);

				case TbFixtureType.Manometer:
					return typeof(Manometer);

                case TbFixtureType.VibrationCompensator:
			        return typeof (VibrationCompensator);

				case TbFixtureType.SpecialEquipement:
					return typeof(SpecialEquipement);

				default:
					return null;
			}
		}

		public static string GetNameByType(Type fixtureType)
		{
			// Goes from type to enum to cached name, so an unmapped type gives the
			// undefined-object text.
			return GetTypeNameByEnum(GetEnumByType(fixtureType));
		}
	}
}
