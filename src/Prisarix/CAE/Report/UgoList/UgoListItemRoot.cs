/*
 * Serializable root tree item with a fixed image and the localized string for the Устройства key
 * as its text.
 */
using System;
using System.Collections.Generic;

using Prisarix.CAE.Localization;
using Prisarix.Platform.Localization;
using Prisarix.Studio.Reflection;
using Prisarix.Studio.Tree;

namespace Prisarix.CAE.Report.UgoList
{
    [ItemSerializable]
    public sealed class UgoListItemRoot : ItemComposite
    {
        public override string Text => CaeProjectLocalizationDictionary.Устройства.GetLocalizedString();

        public override IEnumerable<Enum> Images
        {
            get
            {
                // A new list is built on every read of Images.
                return new List<Enum> { CAE.Images.ugolistitemroot };
            }
        }
    }
}
