/*
 * Checks that fixture database records used in the building model have the resistance value that
 * their resistance type and setup call for. Check builds three rules over DbFixture and passes
 * them, together with this check, to a DbParametersChecker. It then runs that checker on the
 * records that GetObjectsForCheck collects from ModelObjects. Each rule is a predicate that is
 * true when the record is acceptable, and it has its own localized message.
 */
using System.Collections.Generic;
using Prisarix.Acad;
using Prisarix.Acad.BuildingModel;
using Prisarix.CAE.ChecksLib;
using Prisarix.Extensions;
using Prisarix.Piping.Common.Module.BuildingModel.ModelObjects;
using Prisarix.Piping.Common.Localization;
using Prisarix.PipingDB.Valves;
using Prisarix.Platform.Localization;
using System.Linq;
using Prisarix.WS.DbObjects;

namespace Prisarix.Heating.AddIn.Checks
{
    /// <summary>
    /// Проверка заданы ли коэффициенты сопротивления у узлов
    /// </summary>
    public sealed class HtLocalResistanceCoefCheck : HtBuildingModelObjectsCheck
    {
        #region Конструкторы

        public HtLocalResistanceCoefCheck(IAcadNet net, IReadOnlyCollection<IBuildingModelObject> modelObjects)
            : base(net, modelObjects)
        {
            Text = PipingCommonLocalizationDictionary.КоэффициентыМестныхСопротивлений.GetLocalizedString();
            NameOfCheck = PipingCommonLocalizationDictionary.ПроверкаКоэффициентовМестныхСопротивлений.GetLocalizedString();
        }

        #endregion

        #region Методы

        protected override void Check()
        {
            // The coefficient is required only for a Computed type set up by Coefficient. Any
            // other type or setup makes the predicate true. For example, a Computed fixture set up
            // by DifferencePressure with a zero coefficient still passes this rule.
            var dbValvesChecker1 = new CheckerInfo<DbFixture>(
                   PipingCommonLocalizationDictionary.НеЗаданКоэффициентСопротивления.GetLocalizedString(),
                  fixture => 
                  fixture.LocalResistanceType != LocalResistanceType.Computed ||
                  fixture.LocalResistanceSetupType != LocalResistanceSetupType.Coefficient ||
                  !fixture.LocalResistanceCoefficient.IsZero());

            // The same pattern applies to the Computed type with DifferencePressure setup, but
            // here Kvs must be non-zero.
            var dbValvesChecker2 = new CheckerInfo<DbFixture>(
                   PipingCommonLocalizationDictionary.НеЗаданРасходПриУказанномПерепадеДавления__0__.GetLocalizedString(),
                  fixture =>
                  fixture.LocalResistanceType != LocalResistanceType.Computed ||
                  fixture.LocalResistanceSetupType != LocalResistanceSetupType.DifferencePressure ||
                  !fixture.Kvs.IsZero());

            // For the Manual type, MaxKv must be non-zero whatever the setup type is.
            var dbValvesChecker3 = new CheckerInfo<DbFixture>(
                   PipingCommonLocalizationDictionary.НеЗаданМаксимальныйКоэффициентРегулированияРасхода__0__.GetLocalizedString(),
                  fixture =>
                  fixture.LocalResistanceType != LocalResistanceType.Manual ||
                  !fixture.MaxKv.IsZero());

            var list = new List<CheckerInfo<DbFixture>>
                           {
                              dbValvesChecker1,
                              dbValvesChecker2,
                              dbValvesChecker3
                           };

            var dbChecker = new DbParametersChecker<DbFixture>(this, list);

            dbChecker.Check(GetObjectsForCheck());
        }

        /// <summary>
        /// Keeps only fixture elements that have a Db record with a positive DbId and ExistWay set.
        /// Distinct passes a record used by several elements only once, as far as DbFixture
        /// equality treats them as the same record.
        /// </summary>
        private IEnumerable<DbFixture> GetObjectsForCheck()
        {
            return ModelObjects
                .OfType
                <ITbFixtureElementModel>()
                .Where(f => f.Db != null && f.Db.DbId > 0 && f.ExistWay)
                .Select(f => f.Db)
                .Distinct();
        }

        #endregion
    }
}
