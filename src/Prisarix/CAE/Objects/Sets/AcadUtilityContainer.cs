/*
 * A node that groups utility objects under a localized title. As a structure-compose container, it
 * allows children to be added and moved up or down, but not removed.
 */
using System;
using Prisarix.Acad;
using Prisarix.Acad.Localization;
using Prisarix.CAE.Model.Localization;
using Prisarix.Platform.Localization;

namespace Prisarix.CAE.Objects.Sets
{
    /// <summary>
    /// Коллекция объов из категории Коммуникаций.
    /// </summary>
    [UgoType(102, Text = PlatformLocalizationDictionary.UtilityCollecion, Version = Version, IsVisibleInUgoEditor = false)]
    [Obsolete]
    public sealed class AcadUtilityContainer : AcadNode, IStructureCompose
    {
        public const int Version = 3;

        public AcadUtilityContainer(IAcadNet net) : base(net)
        {
            // The title is resolved once here, so it reflects the language active when the node is
            // created.
            TitleName = CadToolwareLocalizationDictionary.Acad_Utilities.GetLocalizedString();
        }

        public override Enum Image => Images.AcadExProductContainer;

        bool IStructureCompose.IsCanAddToObj => true;

        bool IStructureCompose.IsCanRemoveObj => false;

        bool IStructureCompose.IsCanUpObj => true;

        bool IStructureCompose.IsCanDownObj => true;
    }
}
