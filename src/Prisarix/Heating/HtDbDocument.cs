/*
 * Registers the heating .mdb database as a hidden, non-user document type. The creator and the
 * serializer both bind to HtDbDocument. The database contents come from the HeatingAddIn.DB
 * assembly.
 */
using Prisarix.Data;
using Prisarix.Data.Localization;
using Prisarix.Studio.Attributes;

namespace Prisarix.Heating
{
    using System.Reflection;
    using Heating.AddIn;

    [Document(Name = "Отопление",
              Category = DataBaseLocalizationDictionary.Базы_Данных,
              Icon = Platform.Images.Database,
              FileExt = new[] { "mdb" },
              Description = AddIn.Localization.HtAddinLocalizationDictionary.БазаДанных_Отопление_,
              Serializer = typeof(HtDbSerializer),
              Creator = typeof(HtDbCreator), User = false, Visible = false)]
    public class HtDbDocument : DataBaseDocument
    {
        // The base DataBaseDocument uses this assembly as the source of the database.
        protected override Assembly DataBaseAssembly => HeatingAddIn.DB;
    }

    /// <summary>
    /// The Document attribute references this class through Creator, and the class passes the
    /// document type to the base class.
    /// </summary>
    public class HtDbCreator : DataBaseCreator
    {
        // ReSharper disable once AssignNullToNotNullAttribute
        public HtDbCreator() : base(typeof(HtDbDocument))
        {
        }
    }
    public class HtDbSerializer : DataBaseSerializer
    {
        // ReSharper disable once AssignNullToNotNullAttribute
        public HtDbSerializer() : base(typeof(HtDbDocument))
        {
        }
    }
}
