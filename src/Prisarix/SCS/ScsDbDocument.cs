/*
 * Registers a hidden SCS database document type, stored as xml, whose User and Visible flags are
 * both false. The creator and serializer classes only pass ScsDbDocument to their bases. The
 * database types are taken from the assembly that contains ScsWorkPlaceDbKit.
 */
using System.Reflection;
using Prisarix.Data;
using Prisarix.Platform.Localization;
using Prisarix.Studio.Attributes;
using Prisarix.SCS.AddIn;
using Prisarix.SCS.AddIn.Localization;
using Prisarix.ObjectLib.SCS.Db.DbWp;
using Prisarix.Data.Localization;

namespace Prisarix.SCS
{
    [Document(Name = "СКС",
              Category = DataBaseLocalizationDictionary.ХранилищеДанных,
              Icon = Images.scsdb,
              FileExt = new[] { "xml" },
              Description = ScsAddinLocalizationDictionary.БазаДанных_СКС_,
              Serializer = typeof(ScsDbSerializer),
              Creator = typeof(ScsDbCreator),
              User = false,
              Visible = false)]
    public class ScsDbDocument : DataBaseDocument
    {
        protected override Assembly DataBaseAssembly => typeof(ScsWorkPlaceDbKit).Assembly;
    }

    public class ScsDbCreator : DataBaseCreator
    {
        public ScsDbCreator() : base(typeof(ScsDbDocument))
        {
        }
    }

    public class ScsDbSerializer : DataBaseSerializer
    {
        public ScsDbSerializer() : base(typeof(ScsDbDocument))
        {
        }
    }
}
