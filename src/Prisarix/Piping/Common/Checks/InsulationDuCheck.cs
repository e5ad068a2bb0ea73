/*
 * Checks that the insulation assigned to each trace thread and each vertical pipe part fits the
 * outer diameter of its pipe. Check walks both kinds of node and hands each one's insulation
 * reference and pipe record to CheckInsulation. CheckInsulation accepts the pair when the
 * insulation's nominal diameter is between the pipe's outer diameter and 110% of it. Objects whose
 * insulation has no data object count as successes. Each mismatch raises ErrorCount and adds one
 * localized error naming both diameters, with the offending object attached.
 */
using System.Linq;
using Prisarix.Acad;
using Prisarix.CAE;
using Prisarix.CAE.ChecksLib;
using Prisarix.CAE.Db;
using Prisarix.Extensions;
using Prisarix.Piping.Common.Localization;
using Prisarix.Piping.Common.Pipes;
using Prisarix.Platform.Localization;
using Prisarix.PipingDB;
using Prisarix.WS.DbObjects;

namespace Prisarix.Piping.Common.Checks
{
    public sealed class InsulationDuCheck : CaeBaseCheck
    {
        public InsulationDuCheck(IAcadNet net) : base(net)
        {
            Text = PipingCommonLocalizationDictionary.ПроверкаСоответствияДуИзоляцииТрубопровода.GetLocalizedString();
            NameOfCheck = PipingCommonLocalizationDictionary
                .ПроверкаСоответствияДуИзоляцииДляУстановленногоНаПланТрубопровода
                .GetLocalizedString();
        }

        protected override void Check()
        {
            foreach (var traceThread in AcadNet.Nodes.OfType<TbTraceThread>())
            {
                var insulationSpecRef = traceThread.InsulationSpecRef;
                var pipe = traceThread.Db;
                CheckInsulation(traceThread, insulationSpecRef, pipe);
            }

            foreach (var verticalPipePart in AcadNet.Nodes.OfType<TbVerticalPipePart>())
            {
                var insulationSpecRef = verticalPipePart.InsulationSpecRef;
                var pipePart = verticalPipePart.PipeDb;
                CheckInsulation(verticalPipePart, insulationSpecRef, pipePart);
            }
        }

        private void CheckInsulation(IAcadObject traceObject, InsulationRef insulation, DbPipe pipeDb)
        {
            // When either the insulation reference or the pipe record is missing, the object
            // counts as neither a success nor an error.
            if (insulation == null)
            {
                return;
            }

            if (pipeDb == null)
            {
                return;
            }

            if (!HasInsulation(insulation))
            {
                CountSuccObject++;
                return;
            }

            var insulationNominalDiameter = insulation.Db.InsulationNominalDiameter;
            if (IsGoodInsulationDiameter(insulationNominalDiameter, pipeDb.OutDiameter))
            {
                CountSuccObject++;
                return;
            }

            AddErrorObject(insulationNominalDiameter, pipeDb.OutDiameter, traceObject);
        }

        private bool HasInsulation(InsulationRef insulation)
        {
            // Insulation counts as present only when its Db carries a data object; an empty spec
            // reference is treated as uninsulated.
            return insulation.Db.DataObject != null;
        }

        private static bool IsGoodInsulationDiameter(double insulationNominalDiameter, double pipeDiameter)
        {
            // Both bounds are inclusive. For example, a pipe with an outer diameter of 57 mm
            // accepts insulation from 57 to 62.7 mm, so 60 passes while 56 and 63 fail.
            return insulationNominalDiameter.GreaterOrEqual(pipeDiameter)
                   && insulationNominalDiameter.LessOrEqual(pipeDiameter * 1.1);
        }

        private void AddErrorObject(double insulationDn, double pipeNominal, IAcadObject pipe)
        {
            ErrorCount++;
            // The message gets the insulation diameter as {0} and the pipe's outer diameter as
            // {1}.
            var errorObj = new CaeCheckErrorObj(string.Format(
                PipingCommonLocalizationDictionary
                    .ВнутреннийДиаметрИзоляции__0_ммНеСоответствуетВнешнемуДиаметруТрубопроводу__1_мм
                    .GetLocalizedString(),
                insulationDn, pipeNominal));
            errorObj.AddErrorObj(pipe);
            ErrorList.Add(errorObj);
        }
    }
}
