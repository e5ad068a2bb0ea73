/*
 * Named edit scope from IRevitDocument.CreateTransaction with Start, Commit and Rollback; as an
 * IDisposable it fits a using block.
 */
using System;
using System.Collections.Generic;

namespace Prisarix.RBim.RPlatform.General
{
    public interface ITransaction:IDisposable
    {
        void Start();
        void Commit();
        void Rollback();
        void AddDeleteWarningFailurePreprocesor(IEnumerable<IFailureDefinitionId> definitionIds,
            bool forcedModalHandling);
    }
}
