using Prisarix.ObjectLib.ASU.Db.Catalog.Templates;

namespace Prisarix.ASU.Core.ProjectModel.Nodes;

/// <summary>
/// One field device of a node, paired with its index.
/// </summary>
public readonly record struct OnSiteDevice(
    DbAsuNodeTemplateFieldDevice Unit,
    int Index);
