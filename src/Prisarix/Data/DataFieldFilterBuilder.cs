/*
 * Static entry points for filtering. It builds a type filter from a string, edits a filter list in
 * a modal editor dialog, and checks one data object against a filter string.
 */
using System;
using System.Collections.Generic;
using Prisarix.Platform.FormExtension;
using Prisarix.Utils;

namespace Prisarix.Data
{
    public class DataFieldFilterBuilder
    {
        private DataFieldFilterBuilder() { }

        public static DataTypeFilter GetFilter(Type type, string filter)
        {
            return new DataTypeFilter(type, filter);
        }

        public static List<DbUgoFilter> EditFilters(object objForFilter, List<DbUgoFilter> filters)
        {
            using (var dataFieldFilterEditorForm = new DataFieldFilterEditorForm())
            {
                // For a reference to a database object, the editor is shown for the type of its
                // empty reference rather than the wrapper's own type.
                IRefToDb realRef = objForFilter as IRefToDb;
                if(realRef?.EmptyDbRef != null)
                    dataFieldFilterEditorForm.Type = realRef.EmptyDbRef.GetType();
                else
                    dataFieldFilterEditorForm.Type = objForFilter.GetType();
                dataFieldFilterEditorForm.Filters = filters;
                dataFieldFilterEditorForm.ShowDialogOnOwner(CwPlatform.ResolveNotNull<IDialogStack>());
                // Returns whatever list the form holds after the dialog closes.
                return dataFieldFilterEditorForm.Filters;
            }
        }

        public static bool CheckDataObject(IDataObject dataObj, string filterStr)
        {
            // The filter string is passed for both string arguments of DataTypeFilter, and the
            // type comes from the object itself.
            DataTypeFilter fs = new DataTypeFilter(dataObj.DataType.Type, filterStr, filterStr);
            return fs.Check(dataObj);
        }
    }
}
