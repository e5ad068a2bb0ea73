/*
 * Holds PsLinkData as the payload of a generic base storage service, which is identified by a
 * fixed schema GUID; Load rejects a null document before handing off to the base.
 */
using System;
using System.Collections.Generic;
using Prisarix.Common.Guard;
using Prisarix.RBim.RPlatform.Application;
using Prisarix.RBim.RPlatform.General;

namespace Prisarix.IdConformity
{
    public sealed class PsLinkData
    {
        /// <summary>
        /// Two string keys lead to a list of element ids.
        /// </summary>
        public Dictionary<string, Dictionary<string, List<RevitElementId>>> IdConformityCaches { get; set; }

        public RevitElementId GroupId { get; set; }
    }

    public sealed class PsLinkService : ProjectInformationExtensibleStorageService<PsLinkData>
    {
        /// <summary>
        /// The GUID is parsed anew on each read of this property.
        /// </summary>
        protected override Guid SchemaId => Guid.Parse("A4233E37-B9E2-492D-ADB0-51224351E1A2");

        public override PsLinkData Load(IRevitDocument document)
        {
            // Throws for a null document before the base load runs.
            Guard.ThrowIf.Argument.IsNull(document, nameof(document));
            return base.Load(document);
        }
    }
}
