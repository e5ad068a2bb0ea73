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
    }
