/*
 * Adds fillings to fiders and copies them: a filling is created through the fider's net object
 * factory, bound to a catalogue id, initialised and attached as a child, either for a given type
 * or for an object picked from the filling tables.
 */
using System;
using System.Collections.Generic;
using Prisarix.Acad;
using Prisarix.Acad.Module;
using Prisarix.Acad.Net;
using Prisarix.ObjectLib.ESN.Db.DbImpl;
using Prisarix.CAE.Db.DatabaseProxyComponent;
using Prisarix.CAE.Model.BoM;
using Prisarix.Data;
using Prisarix.Electrica;
using Prisarix.Utils;

namespace Prisarix.ObjectLib.ESN.Modul;

[Component]
public sealed class FiderFillingService : IFiderFillingService
{
    private readonly IDatabaseProxyComponent _databaseProxyComponent;

    private readonly IDbDataToObjectTypeDictionary _dbMapper;

    public FiderFillingService(IDatabaseProxyComponent databaseProxyComponent, IDbDataToObjectTypeDictionary dbMapper)
    {
        Guard.ThrowIf.Argument.IsNull(databaseProxyComponent);
        Guard.ThrowIf.Argument.IsNull(dbMapper);
        _databaseProxyComponent = databaseProxyComponent;
        _dbMapper = dbMapper;
    }

    public ElFiderGadget AddFiderFilling(Type fillingType, int dbId, ElFider fider, bool isPropPageOpened = true)
    {
        // If the created object is not an ElFiderGadget the cast yields null, nothing is attached
        // and null is returned.
        ElFiderGadget elFiderGadget = ((AcadNetNode)fider).Net.ObjectFactory.CreateDo(fillingType, fider.AcId.paperId) as ElFiderGadget;
        if (elFiderGadget != null)
        {
            AddChildToFider(elFiderGadget, fider, dbId, isPropPageOpened);
        }
        return elFiderGadget;
    }

    private void AddChildToFider(ElFiderGadget fiderFilling, IAcadObject fider, int dbId, bool isPropPageOpened)
    {
        // DbIdPrp is set before Initialize; the title comes from Db.DbName only when Db is
        // non-null afterwards, otherwise it is left unchanged.
        fiderFilling.DbIdPrp = dbId;
        fiderFilling.Initialize();
        if (fiderFilling.Db != null)
        {
            fiderFilling.TitleName = fiderFilling.Db.DbName;
        }
        fiderFilling.IsPropPageOpened = isPropPageOpened;
        fider.AddChild(fiderFilling);
    }

    public void CreateFillingCopy(ElFider destFider, ElFider origFider)
    {
        // Children destFider already has are removed before the clone, and the result is saved.
        destFider.RemoveAllChildren();
        AcadObjectCloner.DeepClone(origFider, destFider);
        destFider.Save();
    }

    public void AddFiderFillingFromDb(ElFider fider)
    {
        List<Type> fillingTypes = DbElFiderKitItem.FillingTypes;
        // Nothing is added when there are no filling types, the selection fails, or its result is
        // not an IDbObject; otherwise the filling is added with isPropPageOpened true.
        if (fillingTypes.Count != 0 && _databaseProxyComponent.TrySelectDbObjectFromTables(fillingTypes, null, null, out var dbObject) && dbObject is IDbObject dbObject2)
        {
            AddFiderFilling(_dbMapper.ObjectType(dbObject2), dbObject2.DbId, fider);
        }
    }
}
