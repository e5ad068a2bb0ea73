/*
 * Shared parameter file opened by IRevitApplication; definitions are found by group name plus
 * Guid.
 */
using System;

namespace Prisarix.RBim.RPlatform.General
{
    public interface IRevitDefinitionFile
    {
        IRevitExternalDefinition GetExternalDefinition(string groupName, Guid guid);
    }
}
