/*
 * Declares the UgoFixtures set of fixture symbol kinds and a settings service that maps fixture
 * types to symbol names and symbol data. The Reflection.Enum attribute pairs each enum member with
 * a localization dictionary entry, so the attribute list and the member list have to be kept in
 * step. The service combines the component, settings add-in and setting initializer roles. Lookups
 * that can fail return a bool and hand back WoUgoData through an out parameter.
 */
using Prisarix.ModuleBase;
using Prisarix.PipingDB;
using Prisarix.PipingDB.Localization;
using Prisarix.Data.Localization;
using Prisarix.Piping.Common.Fixture;
using Prisarix.Piping.Common.Localization;
using Prisarix.Settings;
using Prisarix.Utils;
using Prisarix.Acad;
using System;

namespace Prisarix.Piping.Common.Module
{
    // Arguments alternate between an enum member and its localization entry, one pair for each of
    // the 21 members below and in the same order. Most entries come from
    // PipingDBLocalizationDictionary. Sump instead uses DataBaseLocalizationDictionary, and
    // TbWaterCouge uses PipingCommonLocalizationDictionary.
    [Reflection.Enum(
        UgoFixtures.Tap, PipingDBLocalizationDictionary.Кран,
        UgoFixtures.ThreeWayValve, PipingDBLocalizationDictionary.ВентильТрехходовой,
        UgoFixtures.MaevskiValve, PipingDBLocalizationDictionary.КранМаевского,
        UgoFixtures.Gate, PipingDBLocalizationDictionary.Задвижка,
        UgoFixtures.Valve, PipingDBLocalizationDictionary.Вентиль,
        UgoFixtures.FireCock, PipingDBLocalizationDictionary.ПожарныйКран,
        UgoFixtures.Sump, DataBaseLocalizationDictionary.Приямок,
        UgoFixtures.Cleanout, PipingDBLocalizationDictionary.ТроиникСПробкой,
        UgoFixtures.HeadRegulator, PipingDBLocalizationDictionary.РегуляторНапора,
        UgoFixtures.ThreeWayClapper, PipingDBLocalizationDictionary.ТрехходовойКэркан,
        UgoFixtures.TbWaterCouge, PipingCommonLocalizationDictionary.СчетчикВоды_Вертикальный_,
        UgoFixtures.FireControllerFixture, PipingDBLocalizationDictionary.ПожарныйКранСУправляемым,
        UgoFixtures.Reducer,PipingDBLocalizationDictionary.Редуктор,
        UgoFixtures.Pump,PipingDBLocalizationDictionary.Насос_Перекачивающий_,
        UgoFixtures.Gag,PipingDBLocalizationDictionary.Заглушка,
        UgoFixtures.DrainageHopper, PipingDBLocalizationDictionary.ДренажнаяВорнка,
        UgoFixtures.BranchPipe, PipingDBLocalizationDictionary.Отвод,
        UgoFixtures.CleanoutEnd, PipingDBLocalizationDictionary.ТроиникОчистка,
        UgoFixtures.Thermometer, PipingDBLocalizationDictionary.Термометр,
        UgoFixtures.Manometer, PipingDBLocalizationDictionary.Манометр,
        UgoFixtures.VibrationCompensator, PipingDBLocalizationDictionary.КомпенсаторВибрационный)]

    public enum UgoFixtures
    {
        // Members have no explicit values, so they run from 0 (Tap) to 20 (VibrationCompensator).
        // Inserting a member in the middle shifts the number of every member after it.
        Tap,
        ThreeWayValve,
        MaevskiValve,
        Gate,
        Valve,
        FireCock,
        Sump,
        Cleanout,
        HeadRegulator,
        ThreeWayClapper,
        TbWaterCouge,
        FireControllerFixture,
        Reducer,
        Pump,
        Gag,
        DrainageHopper,
        BranchPipe,
        CleanoutEnd,
        Thermometer,
        Manometer,
        VibrationCompensator
    }

    public interface IFixtureUgoSettingsService : ICwComponent, ISettingsAddIn, ISettingInitializer
    {
        System.Type FireCockType { get; set; }
        System.Type DrainageHopperType { get; set; }

        /// <summary>
        /// Names can be looked up from a real TbFixtureType or directly from a UgoFixtures member.
        /// RealFixtureTypeToUgoFixture is the step that links the two.
        /// </summary>
        string GetUgoNameByRealFixtureType(TbFixtureType fixtureType);
        string GetUgoName(UgoFixtures fixtureType);
        /// <summary>
        /// A false result means no data was found. Read ugoData only after a true result.
        /// </summary>
        bool GetUgoData(UgoFixtures fixtureType, out WoUgoData ugoData);
        /// <summary>
        /// Same contract, keyed by a symbol name string instead of an enum member.
        /// </summary>
        bool GetUgoDataByName(string name, out WoUgoData ugoData);
        UgoFixtures RealFixtureTypeToUgoFixture(TbFixtureType fixtureType);
        /// <summary>
        /// Same bool-plus-out contract, starting from a real fixture type.
        /// </summary>
        bool GetUgoDataByRealFixtureType(TbFixtureType fixtureType, out WoUgoData ugoData);
    }
}
