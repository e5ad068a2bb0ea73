/*
 * Button handler holding a sync strategy that subclasses read through the protected getter; once a
 * strategy is set, any further assignment throws.
 */
using System;
using Prisarix.Platform.DbSyncronization;
// ReSharper disable once CheckNamespace

namespace Prisarix.Reflection
{
    public class SyncPropPageButtonHandler : PropPageButtonHandler
    {
	    private IDbItemSyncStrategy _dbItemSyncStrategy;

	    public IDbItemSyncStrategy SyncStrategy
	    {
		    protected get => _dbItemSyncStrategy;

		    set
		    {
			    // Only an already stored non-null strategy blocks assignment, so assigning null
			    // first leaves it settable.
			    if (_dbItemSyncStrategy != null)
			    {
				    throw new Exception("SyncStrategy already setted");
			    }
			    _dbItemSyncStrategy = value;
		    }
	    }
    }
}
