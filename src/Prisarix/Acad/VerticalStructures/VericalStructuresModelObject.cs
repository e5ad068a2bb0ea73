/*
 * Represents a vertical stand as a tree item that groups one or more structure parts, and supplies
 * its sort order, icon and context menu. The number of parts drives all three. Single-part items
 * sort after multi-part ones, and in CAD applications they show their part's icon. Only
 * single-part items offer a show-on-plan command.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Prisarix.Acad.Localization;
using Prisarix.Acad.VerticalStructures.GUI;
using Prisarix.Acad.VerticalStructures.IFaces;
using Prisarix.Platform.Localization;
using Prisarix.Studio;
using Prisarix.Studio.Tree;
using Prisarix.Studio.Utils;
using Prisarix.Utils;

namespace Prisarix.Acad.VerticalStructures
{
    public sealed class VerticalStructuresModelObject : Item, IComparable
    {
        /// <summary>
        /// Anything that is not a VerticalStructuresModelObject, null included, compares as equal.
        /// Items with the same SinglePart value are ordered by Text through
        /// StringNumberCompareHelper; otherwise the single-part item is greater. Example: a
        /// one-part stand compared with a three-part one returns 1, so an ascending sort places it
        /// after.
        /// </summary>
        public int CompareTo(object obj)
        {
            var valueToCompare = obj as VerticalStructuresModelObject;
            if (valueToCompare is null)
            {
                return 0;
            }

            if (valueToCompare.SinglePart == SinglePart)
            {
                return StringNumberCompareHelper.Compare(Text, valueToCompare.Text);
            }

            return SinglePart ? 1 : -1;
        }

        public ObservableCollection<IVerticalStructureObject> Parts { get; } = new ObservableCollection<IVerticalStructureObject>();

        /// <summary>
        /// Throws InvalidOperationException from First when Parts is empty.
        /// </summary>
        public IVerticalStructureObject FirstPart => Parts.First();

        /// <summary>
        /// True only for exactly one part; a stand with zero parts is not single.
        /// </summary>
        public bool SinglePart => Parts.Count == 1;

        /// <summary>
        /// Always exactly one image, chosen by GetStandImage for the current application type.
        /// </summary>
        public override IEnumerable<Enum> Images => new List<Enum>{ GetStandImage() };

        private Enum GetStandImage() 
        {
            switch (ApplicationInformation.ApplicationType)
            {
                // In CAD applications only a single-part stand shows its part's image; an empty or
                // multi-part stand gets the generic stand image.
                case ApplicationTypeEnum.Cad:
                case ApplicationTypeEnum.CadMini:
                case ApplicationTypeEnum.CadReport:
                    if (SinglePart)
                    {
                        return FirstPart.Image;
                    }
                    else
                    {
                        return Prisarix.Acad.Images.VerticalStand;
                    }
                case ApplicationTypeEnum.Hess:
                case ApplicationTypeEnum.Server:
                    // Here any non-empty stand shows its first part's image, even when it has
                    // several parts.
                    if (Parts.Count > 0)
                    {
                        return FirstPart.Image;
                    }
                    else
                    {
                        return Prisarix.Acad.Images.VerticalStand;
                    }
                default:
                    // Other application types are rejected.
                    throw new ArgumentOutOfRangeException();
            }
        }


        public override List<ContextMenuCommandItem> GetMenuItems(bool isReadOnly)
        {
            List<ContextMenuCommandItem> items = new List<ContextMenuCommandItem>();

            // Showing on the plan is offered only for a single-part stand and comes first in the
            // menu; renaming is always offered.
            if (SinglePart)
            {
                var showOnPlanCommand = new ContextMenuCommandItem(
                    "_showOnThePlane",
                    LocalizationManagerExtension.GetLocalizedString(CadToolwareLocalizationDictionary.ПоказатьНаПлане),
                    null)
                {
                    ClickDelegate = e =>
                    {
                        // The command runs through a static member of the wizard with null
                        // arguments; the item itself is not passed.
                        VerticalStructuresWizard.ShowOnPlanSinglePartCommand.Execute(null, null);
                    },
                    Image = Prisarix.Acad.Images.ShowOnPlan
                };
                items.Add(showOnPlanCommand);
            }

            var renameStandCommand = new ContextMenuCommandItem(
                "_renameStand",
                LocalizationManagerExtension.GetLocalizedString(CadToolwareLocalizationDictionary.ПереименоватьСтояк),
                null)
            {
                ClickDelegate = e =>
                {
                    VerticalStructuresWizard.RenameStandCommand.Execute(null, null);
                },
                Image = Prisarix.Acad.Images.RenameStand
            };
            items.Add(renameStandCommand);

            return items;
        }
    }
}
