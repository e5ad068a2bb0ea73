/*
 * Checks that fixtures on the net have a database reference. It walks every node and recognises
 * three fixture kinds: radiator fixtures, vertical pipe fixtures and regulation fixture bases.
 * Nodes of any other kind are skipped and count neither as success nor as error. The three casts
 * are independent, so a node that is of more than one of these types is checked once per match. A
 * fixture with a reference raises the success count. A fixture without one adds an error entry
 * pointing at it and raises the error count.
 */
using Prisarix.Acad;
using Prisarix.CAE;
using Prisarix.CAE.ChecksLib;
using Prisarix.Common.Nets;
using Prisarix.Data;
using Prisarix.Heating.AddIn.Localization;
using Prisarix.Heating.Nets.Radiators;
using Prisarix.Piping.Common.Equipment;
using Prisarix.Piping.Common.Fixture;
using Prisarix.Platform;
using Prisarix.Platform.Localization;

namespace Prisarix.Heating.AddIn.Checks
{
    /// <summary>
    /// Проверка установлен ли тип и есть ли привязка к БД у арматуры
    /// </summary>
    internal sealed class FixtureTypeAndDbIdSetCheck : CaeBaseCheck
    {

        #region Constructors

        /// <summary>
        /// Конструктор класса
        /// </summary>
        public FixtureTypeAndDbIdSetCheck(IAcadNet net)
            : base(net)
        {
            Text = HtAddinLocalizationDictionary.ПривязкаАрматуры.GetLocalizedString();
            NameOfCheck = HtAddinLocalizationDictionary.Проверка_ЧтоУАрматурыЗаданТипИЕстьПривязкаКБД.GetLocalizedString();
        }

        #endregion

        #region Protected members

        /// <summary>
        /// Действие для проверки привязки арматуры
        /// </summary>
        protected override void Check()
        {

            // Every node is visited and tested against each of the three types below in turn.
            foreach (INode acadObj in AcadNet.Nodes)
            {
                var heatingRadiatorFixtures = acadObj as HtRadiatorFixtures;

                if (heatingRadiatorFixtures != null)
                {
                    CheckFixtureId(heatingRadiatorFixtures);
                }

                var tbVerticalPipeFixt = acadObj as TbVerticalPipeFixture;

                if (tbVerticalPipeFixt != null)
                {
                    CheckFixtureId(tbVerticalPipeFixt);
                }

                var tbRegFixtureBase = acadObj as TbRegulationFixtureBase;

                if (tbRegFixtureBase != null)
                {
                    CheckFixtureId(tbRegFixtureBase);
                }
            }
        }

        #endregion

        #region Private members

        /// <summary>
        /// Takes any database reference holder. When IsEmptyDbRef reports that a reference is set,
        /// it only counts a success and returns early. Otherwise it builds one error entry with the
        /// localized no-database-link message, attaches the object, adds the entry to ErrorList and
        /// counts one error.
        /// </summary>
        private void CheckFixtureId(IRefToDb refToDb)
        {
            if (!refToDb.IsEmptyDbRef())
            {
                CountSuccObject++;
                return;
            }

            var errorObj = new CaeCheckErrorObj(HtAddinLocalizationDictionary.НеВыбранаПривязкаКБД.GetLocalizedString());
            // The reference holder is passed on as an IAcadObject so the error can point at it.
            // The as-cast gives null when the holder is not one.
            errorObj.AddErrorObj(refToDb as Acad.IAcadObject);
            ErrorList.Add(errorObj);
            CountErrorObject++;
        }

        #endregion

    }
}
