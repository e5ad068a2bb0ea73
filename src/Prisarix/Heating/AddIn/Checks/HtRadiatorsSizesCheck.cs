/*
 * Checks that each radiator database record used on the plan has its overall dimensions filled in.
 * Check gathers the DbRadiator of every Radiator node in AcadNet and removes duplicates. It runs
 * one DbParametersChecker rule over those records. Both the heading and the check name use the
 * same localized string.
 */
using System.Linq;
using Prisarix.Acad;
using Prisarix.CAE.ChecksLib;
using Prisarix.Extensions;
using Prisarix.Heating.AddIn.Localization;
using Prisarix.Heating.Nets.Radiators;
using Prisarix.Heating.DbObjects;
using Prisarix.Platform.Localization;

namespace Prisarix.Heating.AddIn.Checks
{
    /// <summary>
    /// Проверка габаритов у установленных на плане радиаторов
    /// </summary>
    public sealed class HtRadiatorsSizesCheck : CaeBaseCheck
    {
        #region Конструкторы

        public HtRadiatorsSizesCheck(IAcadNet net)
            : base(net)
        {
            Text = HtAddinLocalizationDictionary.УстановкаГабаритовРадиаторовВБД.GetLocalizedString();
            NameOfCheck = HtAddinLocalizationDictionary.УстановкаГабаритовРадиаторовВБД.GetLocalizedString();
        }

        #endregion

        #region Методы

        protected override void Check()
        {
            // All three dimensions must be non-zero for the record to pass. A single zero fails
            // it. For example, Height 500, Depth 0 and Length 800 is reported as missing sizes.
            var dbRadiatorsChecker = new DbParametersChecker<DbRadiator>(this, new[]
                                                                                        {
                                                                                            new CheckerInfo<DbRadiator>(
                                                                                                HtAddinLocalizationDictionary
                                                                                                    .НеЗаданыГабаритыДля__0__
                                                                                                    .GetLocalizedString(),
                                                                                                radiator =>
                                                                                                !radiator.Height.IsZero() &&
                                                                                                !radiator.Depth.IsZero() &&
                                                                                                !radiator.Length.IsZero())
                                                                                        });

            // Distinct lets a record shared by many placed radiators be checked once.
            var dbRadiators = AcadNet.Nodes
                                          .OfType<Radiator>()
                                          .Select(r => r.DbRadiator)
                                          .Distinct();

            dbRadiatorsChecker.Check(dbRadiators);
        }

        #endregion
    }
}
