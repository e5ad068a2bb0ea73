using System;
using System.Linq;
using Autodesk.Revit.DB;
using Prisarix.RBim.RPlatform.General;

namespace Prisarix.RPlatform.Realization.General
{
    /// <summary>
    /// An open shared parameter file.
    /// </summary>
    internal sealed class RevitDefinitionFile : IRevitDefinitionFile
    {
        public RevitDefinitionFile(DefinitionFile definitionFile)
        {
            Guard.ThrowIf.Argument.IsNull(definitionFile, nameof(definitionFile));
            DefinitionFile = definitionFile;
        }

        public DefinitionFile DefinitionFile { get; }

        /// <summary>
        /// The parameter of the given GUID in the named group; null when the group or the
        /// parameter is not in the file.
        /// </summary>
        public IRevitExternalDefinition GetExternalDefinition(string groupName, Guid guid)
        {
            Guard.ThrowIf.Argument.IsNull(groupName, nameof(groupName));

            var definition = DefinitionFile.Groups.get_Item(groupName)?
                .Definitions
                .OfType<ExternalDefinition>()
                .FirstOrDefault(d => d.GUID == guid);
            return definition == null ? null : new RevitExternalDefinition(definition);
        }
    }
}
