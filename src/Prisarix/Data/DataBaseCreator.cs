/*
 * Creates a new database document of the configured type through its parameterless constructor and
 * then calls CreateNew on it.
 */
using System;
using Prisarix.Studio.Solution;

namespace Prisarix.Data;

public class DataBaseCreator : IObjectCreator
{
    private readonly Type _type;

    public DataBaseCreator(Type type)
    {
        _type = type;
    }

    public virtual object Create()
    {
        var obj = Activator.CreateInstance(_type) as DataBaseDocument;
        obj!.CreateNew();
        return obj;
    }
}
