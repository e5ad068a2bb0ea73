namespace Prisarix.ASU.Core.ProjectModel.Links;

/// <summary>Возможное подключение двух концов связи.</summary>
public readonly record struct LinkPair(LinkEnd First, LinkEnd Second);
