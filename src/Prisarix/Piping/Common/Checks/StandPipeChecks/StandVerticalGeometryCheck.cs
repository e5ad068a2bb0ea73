/*
 * Checks that the stand pipe parts of each vertical structure meet end to end in height. For every
 * vertical structure of every building, it walks the parts in their stored order and skips any
 * that are not stand pipes. It then compares each stand's upper end with the lower end of the
 * stand before it.
 */
using Prisarix.Acad;
using Prisarix.Acad.VerticalStructures;
using Prisarix.Acad.VerticalStructures.IFaces;
using Prisarix.CAE;
using Prisarix.CAE.ChecksLib;
using Prisarix.Extensions;
using Prisarix.Piping.Common.Localization;
using Prisarix.Piping.Common.Pipes;
using Prisarix.Platform.Localization;
using Prisarix.Studio;
using System.Linq;

namespace Prisarix.Piping.Common.Checks.StandPipeChecks
{
    /// <summary>
    /// Проверка согласованности вертикальных отрезков стояков.
    /// </summary>
    internal sealed class StandVerticalGeometryCheck : CaeBaseCheck
    {
        /// <inheritdoc />
        public StandVerticalGeometryCheck(IAcadNet net) :
            base(net)
        {
            Text = PipingCommonLocalizationDictionary.СвязанностьПоВысоте.GetLocalizedString();
            NameOfCheck = PipingCommonLocalizationDictionary.ПроверкаОтсутствияРазрывовИНаложений.GetLocalizedString();
        }

        /// <inheritdoc />
        protected override void Check()
        {
            foreach (VerticalStructuresBuilding building in AcadNet.ModelVerticalStructData.VerticalStructuresBuildings)
            {
                foreach (VerticalStructuresModelObject verticalStructure in building.Children.OfType<VerticalStructuresModelObject>())
                    CheckStand(verticalStructure);
            }
        }

        private void CheckStand(VerticalStructuresModelObject verticalStructure)
        {
            // Holds the lower end of the last stand pipe seen; it stays null until the first one,
            // so that first stand is never counted.
            double? previousAbsoluteLevel = null;
            bool hasError = false;

            foreach (IVerticalStructureObject verticalStructurePart in verticalStructure.Parts)
            {
                var standPipe = verticalStructurePart as TbStandPipe;
                if (standPipe == null)
                    continue;
                
                if (!previousAbsoluteLevel.HasValue)
                    previousAbsoluteLevel = standPipe.LowEndAbsoluteLevel;
                else
                {
                    // Example: a previous low end of 3.0 and an up end of 3.0 within epsilon
                    // passes, while an up end of 3.2 is reported together with both levels.
                    if (!standPipe.UpEndAbsoluteLevel.EqualsWithEpsilon(previousAbsoluteLevel.Value))
                    {
                        var checkErrorObject = new CaeCheckErrorObj(string.Format(PipingCommonLocalizationDictionary.CтоякИмеетРазрывИлиНаложение__0_1_2.GetLocalizedString(),
                            standPipe.TitleName, previousAbsoluteLevel.Value, standPipe.UpEndAbsoluteLevel));
                        checkErrorObject.AddErrorObj(standPipe);
                        ErrorList.Add(checkErrorObject);
                        hasError = true;
                    }

                    // The level moves on even after a mismatch, so each joint is judged only
                    // against its direct neighbour.
                    previousAbsoluteLevel = standPipe.LowEndAbsoluteLevel;

                    // hasError is never reset within a structure, so once one joint fails, every
                    // later stand of that structure is counted as an error, although only the
                    // mismatching stands get error objects.
                    if (hasError)
                        ++CountErrorObject;
                    else
                        ++CountSuccObject;
                }
            }
        }
    }
}
