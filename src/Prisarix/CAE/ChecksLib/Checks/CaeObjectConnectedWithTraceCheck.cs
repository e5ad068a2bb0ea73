/*
 * Finds vertical trace objects that need a trace connection but have no main object node in the
 * graph, and offers to delete them. Check walks every net node and skips schema objects and
 * centre-stand vertical structures. For each vertical trace object needing a connection, it asks
 * the graph iterator for the main node id. It counts a success if an id is found and records an
 * error holding the object if not. AutoRepair and AllAutoRepair ask for confirmation once, then
 * delete the objects behind the errors through Repair.
 */
using System.Collections.Generic;
using Prisarix.Acad;
using Prisarix.Acad.Net.VerticalObjects;
using Prisarix.Acad.VerticalStructures.IFaces;
using Prisarix.CAE.ChecksLib;
using Prisarix.CAE.Localization;
using Prisarix.Platform.Localization;
using Prisarix.Platform.PlatformIfaces;
using Prisarix.Studio.Tree;
using Prisarix.Utils;

namespace Prisarix.CAE.ChecksLib.Checks
{
    /// <summary>
    /// Проверка правильности трассы к объекту.
    /// </summary>
    public class CaeObjectConnectedWithTraceCheck : CaeBaseCheck, IAutoRepairCheck
    {
        /// <summary>
        /// Создает экземпляр класса <see cref="CaeObjectConnectedWithTraceCheck"/>.
        /// </summary>
        /// <param name="net">Сеть.</param>
        public CaeObjectConnectedWithTraceCheck(IAcadNet net) :
            base(net)
        {
            Text = CaeProjectLocalizationDictionary.НаличиеПодходящихКОбъектуТрасс.GetLocalizedString();
            NameOfCheck = CaeProjectLocalizationDictionary.ПроверкаНаличияТрасс_ПодключенныхКОбъекту.GetLocalizedString();
        }

        /// <summary>
        /// Интегрированная проверка.
        /// </summary>
        protected override void Check()
        {
            // Centre-stand vertical structures are skipped, and the nodes after them are still
            // checked.
            foreach (var node in AcadNet.Nodes)
            {
                if (node is ISchemaObject) continue;
                var upDownObj = node as IVerticalStructureObject;
                // Nodes that are not vertical structures arrive here as null and are not skipped.
                // Only a centre-stand structure is passed over.
                if (CheckOnUpDown(upDownObj)) continue;

                var traceVObj = node as AcadVerticalTraceObject;
                // Nodes that are not vertical trace objects, or need no connection, add neither a
                // success nor an error. The counts therefore cover only the relevant objects.
                if (traceVObj != null && traceVObj.NeedTraceConnection)
                {
                    var mainNodeId = new GlobalId();
                    // The id starts as a new GlobalId and is filled by reference. If it stays
                    // null, no main object node was found for this object's id.
                    AcadNet.WoHlGraphIterator.GetMainObjectNode(ref mainNodeId, traceVObj.AcId);

                    if (!mainNodeId.IsNull)
                    {
                        CountSuccObject++;
                        continue;
                    }

                    var errorObj = new CaeCheckErrorObj(string.Format(CaeProjectLocalizationDictionary.КОбъектуНеПодходитНиОднаТрасса__0_.GetLocalizedString(), node));
                    errorObj.AddErrorObj(traceVObj);
                    ErrorList.Add(errorObj);
                    CountErrorObject++;
                }
            }
        }

        /// <summary>
        /// Returns true only for a non-null structure whose stand type is Center; null yields
        /// false.
        /// </summary>
        private bool CheckOnUpDown(IVerticalStructureObject verticalStructure)
        {
            return verticalStructure != null && verticalStructure.StandType == VerticalStandType.Center;
        }

        private void Repair(CaeCheckErrorObj checkObj)
        {
            // If the error no longer yields an AcadVerticalTraceObject, nothing is deleted.
            var obj = this.GetRepairObject<AcadVerticalTraceObject>(checkObj);
            if (obj == null) return;
            obj.Delete();
        }

        /// <summary>
        /// Автоисправление.
        /// </summary>
        public void AutoRepair(CaeCheckErrorObj errorObj)
        {
            // Deletion happens only on Yes; any other answer leaves the plan unchanged.
            var res = CwPlatform.ResolveNotNull<IMessageBox>().Show(CaeProjectLocalizationDictionary.ВыДействительноХотитеУдалитьОбъектСПлана_.GetLocalizedString(),
                                                                    CaeProjectLocalizationDictionary.ПодтверждениеУдаленияОбъекта.GetLocalizedString(),
                                                                    MessageBoxButton.YesNo, MessageBoxImage.Warning);
            if (res != DialogResult.Yes) return;
            Repair(errorObj);
        }

        public void AllAutoRepair(IEnumerable<CaeCheckErrorObj> errorObjs)
        {
            Guard.ThrowIf.Argument.IsNull(errorObjs);

            // One confirmation covers the whole batch, so each error is then repaired without
            // further prompts.
            var res = CwPlatform.ResolveNotNull<IMessageBox>().Show(CaeProjectLocalizationDictionary.ВыДействительноХотитеУдалитьОбъектыСПлана_.GetLocalizedString(), 
                CaeProjectLocalizationDictionary.ПодтверждениеУдаленияОбъекта.GetLocalizedString(),
                MessageBoxButton.YesNo, MessageBoxImage.Warning);
            if (res != DialogResult.Yes) return;
            foreach (var error in errorObjs)
            {
                Repair(error);
            }
        }
    }
}
