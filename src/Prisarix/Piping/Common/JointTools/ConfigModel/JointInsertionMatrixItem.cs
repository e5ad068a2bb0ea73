/*
 * Shows one joint insertion as a tree node. The label comes from the titles of the joint object
 * and its main owner, the icon is fixed, and the context menu gains a show-on-plan command. That
 * command asks the nearest IPipeJointsRootItem ancestor to display the joint object's drawing
 * node.
 */
using System;
using System.Collections.Generic;
using Prisarix.Platform.Localization;
using Prisarix.Studio.Tree;
using Prisarix.Acad;
using Prisarix.Acad.Localization;
using Prisarix.Acad.Objects;
using Prisarix.PipingDB;

namespace Prisarix.Piping.Common.JointTools.ConfigModel
{
    /// <summary>
    /// Матрица вставки соединения.
    /// </summary>
    public sealed class JointInsertionMatrixItem : ItemComposite
    {
        private readonly JointInsertionMatrix _jointInsertionMatrix;

        /// <inheritdoc />
        public JointInsertionMatrixItem(JointInsertionMatrix jointInsertionMatrix)
        {
            Guard.ThrowIf.Argument.IsNull(jointInsertionMatrix, nameof(jointInsertionMatrix));
            _jointInsertionMatrix = jointInsertionMatrix;
        }

        /// <inheritdoc />
        public override IEnumerable<Enum> Images => new List<Enum> { PipingDB.Images.DnComponent };

        /// <inheritdoc />
        public override string Text
        {
            get
            {
                // A nested object is labelled with its owner first, e.g. "[Owner] [Valve]". An
                // object that is its own main owner shows only "[Owner]".
                if (_jointInsertionMatrix.JointObject.MainOwner != _jointInsertionMatrix.JointObject)
                {
                    return
                        $"[{_jointInsertionMatrix.JointObject.MainOwner.TitleName}] [{_jointInsertionMatrix.JointObject.TitleName}]";
                }

                return $"[{_jointInsertionMatrix.JointObject.MainOwner.TitleName}]";
            }
        }

        /// <inheritdoc />
        public override List<ContextMenuCommandItem> GetMenuItems(bool isReadOnly)
        {
            // The base menu is kept, and the show command is appended after its entries.
            var list = base.GetMenuItems(isReadOnly);
            list.Add(new ContextMenuCommandItem("_showOnPlan",
                LocalizationManagerExtension.GetLocalizedString(CadToolwareLocalizationDictionary.ShowOnPlan),
                Prisarix.CAE.Images.ShowOnPlan, ShowOnPlan));
            return list;
        }

        private void ShowOnPlan(MenuItemClickEventArgs eventArgs)
        {
            var root = this.GetParent<IPipeJointsRootItem>();
            // Without a root ancestor, or without a ShowObjects handler on it, the command does
            // nothing.
            if (root?.ShowObjects == null)
            {
                return;
            }

            var node = _jointInsertionMatrix.JointObject.MainAcadNodeOwner;
            // With no drawing node there is nothing to show, so the command returns.
            if (node == null)
            {
                return;
            }

            root.ShowObjects(new List<IAcadNode> { node });
        }
    }
}
