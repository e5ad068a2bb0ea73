/*
 * Builds a consumer section under a given master object, on the master's paper, with the four
 * child ports it relies on: a fider slave, a section slave, a cable out and a cable slave. The
 * type created comes from the settable ConsumerSectionType. The Safe entry point also saves the
 * master afterwards.
 */
#region Using Directives

using System;
using Prisarix.Acad;
using Prisarix.Acad.Net;
using Prisarix.Acad.Objects;
using Prisarix.CAE.Model.BoM;
using Prisarix.ObjectLib.WireCommon.CabelSupply;
using Prisarix.ObjectLib.WireCommon.Db;
using Prisarix.Platform.Localization;
using Prisarix.SCS;
using Prisarix.Utils;
using Prisarix.ObjectLib.WireCommon.Db.Localization;

#endregion

namespace Prisarix.Electrica
{
    public class CaeConsumerSectionCreator
    {
        /// <summary>
        /// Same as CreateConsumerSection, but saves the master after the section is attached; the
        /// master must implement ISaveObject.
        /// </summary>
        public static void CreateConsumerSectionSafe(IAcadObject masterObj)
        {
            CreateConsumerSection(masterObj);
            ((ISaveObject)masterObj).Save();
        }

        public static CaeConsumerSection CreateConsumerSection(IAcadObject masterObj)
        {
            var factory = masterObj.Net.ObjectFactory;
            // Created on the master's paper and attached to the master before its own children are
            // added.
            var newConsumerSection = factory.CreateDo(ConsumerSectionType, masterObj.AcId.paperId) as CaeConsumerSection;
            masterObj.AddChild(newConsumerSection);
            newConsumerSection.TitleName = WireCommonLocalizationDictionary.CONSUMER_SECTION.GetLocalizedString();
            // The fider and section slaves let the section find its fider and switch section. The
            // cable out and cable slave carry the cable links used when its threads are built.
            var fiderSlave = factory.CreateDo(typeof(ElFiderSlave), masterObj.AcId.paperId) as ElFiderSlave;
            newConsumerSection.AddChild(fiderSlave);
            var sectionSlave = factory.CreateDo(typeof(ElSectionSlave), masterObj.AcId.paperId) as ElSectionSlave;
            newConsumerSection.AddChild(sectionSlave);

            var scsCableOut = factory.CreateDo(typeof(ScsCableOut), masterObj.AcId.paperId) as ScsCableOut;
            newConsumerSection.AddChild(scsCableOut);
            var scsCableSlave = factory.CreateDo(typeof(ScsCableSlave), masterObj.AcId.paperId) as ScsCableSlave;
            newConsumerSection.AddChild(scsCableSlave);
            return newConsumerSection;
        }

        /// <summary>
        /// Type passed to the factory; the result is cast with as to CaeConsumerSection.
        /// </summary>
        public static Type ConsumerSectionType { get; set; } = typeof(CaeConsumerSection);
    }
}
