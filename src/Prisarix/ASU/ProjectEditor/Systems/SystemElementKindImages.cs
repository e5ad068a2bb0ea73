using Prisarix.ASU.ProjectEditor.Roles;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using Prisarix.ObjectLib.ASU.Db.Project;

namespace Prisarix.ASU.ProjectEditor.Systems;

/// <summary>The picture of a system element row.</summary>
internal static class SystemElementKindImages
    {
    /// <summary>The picture of every nature.</summary>
    private static readonly ConstantDictionary<SystemElementKind, SystemImages> Images =
        ConstantDictionary.Create(
            (SystemElementKind.System,              SystemImages.System),
            (SystemElementKind.TerritorialBlock,    SystemImages.TerritorialBlock),
            (SystemElementKind.FunctionalSubsystem, SystemImages.FunctionalSubsystem));

    /// <summary>The picture of an element of the nature <paramref name="kind"/>; a nature without its own picture shows a system's.</summary>
    public static SystemImages Image(SystemElementKind kind)
        => Images.TryGetValue(kind, out var image) ? image : SystemImages.System;
    }
