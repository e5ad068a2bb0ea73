/*
 * Declares DbPrefabModelKit, a DbSpace subtype registered under the data type name "DbSpace" and
 * marked ItemSerializable, together with a ShowControlFilter-marked tree filter bound to that
 * type.
 */
using Prisarix.CAE.Model.Localization;
using Prisarix.Data;
using Prisarix.Data.Forms.CustomControlServices;
using Prisarix.Data.Localization;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;
using Prisarix.Studio.Reflection;

namespace Prisarix.CAE.Db.DbDevice
{
    [ItemSerializable]
    [DataType(Name = "DbSpace", Text = CaeModelLocalizationDictionary.Term_DbSpace, Category = CaeModelLocalizationDictionary.Term_Category_Space)]
    public sealed class DbPrefabModelKit : Db.Space.DbSpace
    {       
        /// <summary>
        /// Category is redeclared here so it carries its own storage and property-page attributes,
        /// in the General category at order 100.
        /// </summary>
        [DataFieldPrimitive(Text = DataBaseLocalizationDictionary.Name_protected_Category, Category = DataBaseLocalizationDictionary.Term_Category_General),
         PropertyOrder(100)]
        public override string Category
        {
            get { return _category; }
            set
            {
                // The field is stored before OnCategoryChanged runs, so handlers reading Category
                // see the new value; there is no equality check, so every assignment raises the
                // notification.
                _category = value;
                OnCategoryChanged();
            }
        }
    }

    [ShowControlFilter]
    public sealed class DbPrefabModelKitShowTreeControlFilter : ShowTreeControlFilter
    {
        public DbPrefabModelKitShowTreeControlFilter() : base(typeof (DbPrefabModelKit))
        {
        }
    }  
}
