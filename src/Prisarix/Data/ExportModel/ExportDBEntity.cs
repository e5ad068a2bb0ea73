/*
 * Root node of the exported database model tree. It records the application name, release and
 * version that produced the tree, and marks each of these for serialization.
 */
using System;
using System.Collections.Generic;
using JetBrains.Annotations;
using Prisarix.Data.Localization;
using Prisarix.Platform;
using Prisarix.Reflection;
using Prisarix.Studio.Reflection;
using Prisarix.Studio.Tree;

namespace Prisarix.Data.ExportModel
{
    [ItemSerializable(Name = "ExportDBEntity")]
    public class ExportDBEntity : ItemComposite
    {
        [Property(Text = PlatformLocalizationDictionary.ИмяПриложения)]
        [ItemPropertySerializable]
        [UsedImplicitly]
        public string ApplicationName { get; set; }

        [Property(Text = PlatformLocalizationDictionary.РелизКлиента)]
        [ItemPropertySerializable]
        [UsedImplicitly]
        public string Release { get; set; }

        [Property(Text = PlatformLocalizationDictionary.ВерсияКлиента)]
        [ItemPropertySerializable]
        [UsedImplicitly]
        public string AppVersion { get; set; }

        /// <summary>
        /// Each read returns a new list holding the database icon.
        /// </summary>
        public override IEnumerable<Enum> Images => new List<Enum> { Platform.Images.Database_24 };
    }
}
