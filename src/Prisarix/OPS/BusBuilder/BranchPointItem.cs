/*
 * A tree node that labels a numbered branch under a main object. Its text fills the localized
 * branch format with BranchNumber, and GetNextObject always returns null, so following the route
 * ends at this node.
 */
using System.Diagnostics.CodeAnalysis;
using Prisarix.Acad;
using Prisarix.OPS.Interfaces.BusNet;
using Prisarix.OPS.Localization;
using Prisarix.Platform.Localization;
using Prisarix.Studio.Tree;

namespace Prisarix.OPS.BusBuilder
{
    public sealed class BranchPointItem : ItemComposite, IPointItem
    {

        public BranchPointItem(IAcadObject mainObject, int branchNumber)
        {
            MainObject = mainObject;
            BranchNumber = branchNumber;
        }

        public int BranchNumber { get; set; }
        public override string Text => string.Format(ObjectLibOpsLocalizationDictionary.OpsBranch.GetLocalizedString(), BranchNumber);


        public IAcadObject MainObject { get; }
        public object GetNextObject()
        {
            return null;
        }
    }
}
