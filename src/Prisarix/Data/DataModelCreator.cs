/*
 * Static factory that builds the data model and a database bound to a non-null data model. The
 * private constructor prevents instances.
 */
using Prisarix.Studio.Tree;

namespace Prisarix.Data;

public class DataModelCreator
{
    private DataModelCreator()
    {
    }

    public static IDataModel CreateDataModel()
    {
        return new DataModel.DataModel();
    }

    public static IDataBase CreateDataBase(IDataModel dataModel)
    {
        Guard.ThrowIf.Argument.IsNull(dataModel, nameof(dataModel));

        return new DataBase(dataModel);
    }
}
