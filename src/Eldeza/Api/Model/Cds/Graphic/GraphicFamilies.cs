using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;

namespace Eldeza.Api.Model.Cds.Graphic;

/// <summary>
/// The CDS families of the graphics products.
/// </summary>
public static class GraphicFamilies
{
    /// <summary> The project an object comes from. </summary>
    public static ProjectGuidFamily ProjectGuid { get; } = new ProjectGuidFamily();

    /// <summary>
    /// The family of the project identity. Its id is made from its name, so it is the same in every
    /// run and every client.
    /// </summary>
    public sealed class ProjectGuidFamily : ICdsFamilyDescription
    {
        internal ProjectGuidFamily()
        {
            using (var md5 = MD5.Create())
            {
                Id = new CdsFamilyId(new Guid(md5.ComputeHash(Encoding.UTF8.GetBytes(nameof(ProjectGuid)))));
            }

            ProjectId = new CdsPropertyDescription<Guid>(Id, nameof(ProjectId), nameof(ProjectId));
            PropertyDescriptions = new Dictionary<string, ICdsPropertyDescription> { [ProjectId.Id] = ProjectId };
        }

        public CdsFamilyId Id { get; }

        public string Name => nameof(ProjectGuid);

        /// <summary> The identifier of the project. </summary>
        public ICdsPropertyDescription<Guid> ProjectId { get; }

        public IReadOnlyDictionary<string, ICdsPropertyDescription> PropertyDescriptions { get; }
    }
}
