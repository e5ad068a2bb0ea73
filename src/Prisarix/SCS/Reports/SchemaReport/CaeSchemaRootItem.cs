/*
 * Serves as the top node of the schema configuration tree. It is marked for item serialization,
 * shows a localized caption with the tree-view image, and its Children hold the configurations.
 */
using Prisarix.ObjectLib.WireCommon.Db;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Platform.Localization;
using Prisarix.Studio.Reflection;
using Prisarix.Studio.Tree;
using System.Collections.Generic;

namespace Prisarix.SCS.Reports.SchemaReport
{
    [ItemSerializable]
    public sealed class CaeSchemaRootItem : ItemComposite
    {
        public override string Text => WireCommonLocalizationDictionary.CaseSchemas.GetLocalizedString();
        public override IEnumerable<System.Enum> Images => new List<System.Enum>() { Prisarix.ObjectLib.WireCommon.Db.Images.TreeView  };
    }
}
