/*
 * At initialization, scans the types from PrisarixTypesProvider for DbMapTypeAttribute and
 * registers each annotated type under the attribute's DbType in one of two dictionaries, chosen by
 * whether the type is AcadData.
 */
using Prisarix.Acad;
using Prisarix.CAE.Model.BoM;
using Prisarix.ModuleBase;
using Prisarix.Utils;
using Prisarix.Data;


namespace Prisarix.Toolware
{
    [Component]
    public sealed class DbTypeMapperComponent : CwComponent
    {
        private readonly IDbDataToAcadDataDictionary _dataDict;
        private readonly IDbDataToObjectTypeDictionary _objDic;

        public DbTypeMapperComponent(
            IDbDataToAcadDataDictionary dataDict,
            IDbDataToObjectTypeDictionary objDic)
        {
            Guard.ThrowIf.Argument.IsNull(dataDict,nameof(dataDict));
            Guard.ThrowIf.Argument.IsNull(objDic, nameof(objDic));
            _dataDict = dataDict;
            _objDic = objDic;
        }

        public override void Initialize()
        {
            FillDictionary();
        }

        private void FillDictionary()
        {
            foreach (var typex in PrisarixTypesProvider.GetTypes())
            {
                // With inherit set to false, only attributes on the type itself count; a type
                // carrying several attributes is registered under several database types.
                var attributes = typex.GetCustomAttributes(typeof(DbMapTypeAttribute), false);
                foreach (var attribute in attributes)
                {
                    // AcadData types go to the data dictionary and all other types to the object
                    // dictionary; because both keep the first entry, scan order settles conflicts
                    // between duplicates.
                    if (typeof(AcadData).IsAssignableFrom(typex))
                    {
                        _dataDict.Add(((DbMapTypeAttribute)attribute).DbType, typex);
                    }
                    else
                    {
                        _objDic.Add(((DbMapTypeAttribute)attribute).DbType, typex);
                    }
                }
            }
        }
    }
}
