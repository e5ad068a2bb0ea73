/*
 * Keeps a transaction open on an IfcStore at all times. The constructor begins one, and Commit
 * commits it, disposes it and begins the next, so callers can commit repeatedly. Dispose only
 * disposes the open transaction, so changes since the last Commit are not committed.
 */
using Xbim.Common;
using Xbim.Ifc;

namespace Prisarix.IfcTools;

public sealed class IfcTransaction : System.IDisposable
{
    private readonly IfcStore _store;
    private ITransaction _transaction;

    public IfcTransaction(IfcStore store)
    {
        _store = store;
        _transaction = _store.BeginTransaction();
    }


    public void Commit()
    {
        _transaction.Commit();
        _transaction.Dispose();
        _transaction = _store.BeginTransaction();
    }

    public void Dispose()
    {
        _transaction.Dispose();
    }
}
