/*
 * Tree items for the selections section. CaeSelectionItem is the base for one selection: it shows
 * the SelectionItem image and leaves Select to subclasses. CaeSelectionRootItem is the categorized
 * parent node, titled with a localized string and shown with the SelectionRoot image.
 */
using Prisarix.Platform.Localization;
using Prisarix.Studio.Tree;
using Prisarix.CAE.Localization;
using Prisarix.Utils;
using System;
using System.Collections.Generic;

namespace Prisarix.CAE
{
    public abstract class CaeSelectionItem : ItemComposite
    {
        #region ItemComposite

        public override IEnumerable<Enum> Images
        {
            // Yields one image, used for every selection item unless a subclass overrides it.
            get { yield return Prisarix.CAE.Images.SelectionItem; }
        }

        #endregion

        /// <summary>
        /// Called to apply this selection; each subclass decides what selecting means.
        /// </summary>
        public abstract void Select();

        protected CaeSelectionItem()
        {
            // Every selection item is created categorized, so subclasses need not set it.
            IsCategorized = true;
        }
    }

    internal sealed class CaeSelectionRootItem : ItemComposite
    {
        #region Constructor

        public CaeSelectionRootItem()
        {
            Text = CaeProjectLocalizationDictionary.Выборки.GetLocalizedString();
            IsCategorized = true;
        }

        #endregion

        #region Item

        public override IEnumerable<Enum> Images
        {
            get { yield return Prisarix.CAE.Images.SelectionRoot; }
        }

        #endregion
    }
}
