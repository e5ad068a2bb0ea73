/*
 * Holds one settings row pairing a fixture type with the symbol chosen for it; Name and
 * SettingName both show the fixture type's enum string value.
 */
using System;
using Prisarix.Reflection;
using Prisarix.Utils;

namespace Prisarix.Piping.Common.Module
{
	/// <summary>
	/// Класс сопоставляет арматуру и условные обозначения
	/// </summary>
	public sealed class FixtureUgoSetting : ISettingItem
	{
		public FixtureUgoSetting()
		{
		}

		public FixtureUgoSetting(UgoFixtures fixtureType, Type ugoType)
		{
			UgoType = ugoType;
			FixtureType = fixtureType;
		}
		
		public string Name => EnumManager.GetStringValue(FixtureType);

        [ColumnInfo(Name = nameof(SelectedUgoName), Text = PlatformLocalizationDictionary.Обозначение)]
		public string SelectedUgoName { get; set; }

        /// <summary>
        /// Set only by the two-argument constructor; the parameterless one leaves it null.
        /// </summary>
        public Type UgoType { get; }

        [ColumnInfo(Name = nameof(FixtureType), Text = Localization.PipingCommonLocalizationDictionary.ТипАрматуры)]
		public UgoFixtures FixtureType { get; set; }

		public string SettingName => Name;
	}
}
