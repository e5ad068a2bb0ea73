/*
 * Maps each SystemElementKind value to its ElementKind object and passes placement checks, letter
 * codes, code numbering and default titles on to that object. Only the three values listed in the
 * table resolve. Any other value makes KindOf throw ArgumentOutOfRangeException, so every method
 * here throws for it.
 */
using System.Collections.Generic;
using Prisarix.ASU.Core.ProjectModel.Kinds;
using Prisarix.ASU.Core.ProjectModel.Marking;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using Prisarix.ObjectLib.ASU.Db.Localization;
using Prisarix.ObjectLib.ASU.Db.Marking;
using Prisarix.ObjectLib.ASU.Db.Project;
using Prisarix.Platform.Localization;

namespace Prisarix.ASU.Core.ProjectModel.Systems;

public static partial class SystemElementKindExtensions
{
    /// <summary>
    /// Holds only three entries. Every other enum value fails in KindOf.
    /// </summary>
    private static readonly ConstantDictionary<SystemElementKind, ElementKind> Kinds = ConstantDictionary.Create<SystemElementKind, ElementKind>(
        (SystemElementKind.System, SystemKind.Instance),
        (SystemElementKind.TerritorialBlock, TerritorialBlockKind.Instance),
        (SystemElementKind.FunctionalSubsystem, FunctionalSubsystemKind.Instance) );

    /// <summary>
    /// A null parent kind means the project level, which ProjectRootKind judges. The cast gives
    /// both sides of ?? the shared TreeKind type.
    /// </summary>
    public static bool CanPlace( this SystemElementKind kind, SystemElementKind? parentKind ) => ((TreeKind?)parentKind?.KindOf() ?? ProjectRootKind.Instance).CanHold( kind.KindOf() );

    /// <summary>
    /// Asks the element kind whether it accepts node instances as children.
    /// </summary>
    public static bool CanHoldNodes( this SystemElementKind kind ) => kind.KindOf().CanHold( NodeInstanceKind.Instance );

    public static string LetterCodeIn( this SystemElementKind kind, AsuLetterCodes codes )
    {
        Guard.ThrowIf.Argument.IsNull( codes, nameof( codes ) );
        return kind.KindOf().LetterCodeIn( codes );
    }

    public static string NextCode( this SystemElementKind kind, IMarkingSettings marking, IEnumerable<string> taken )
    {
        Guard.ThrowIf.Argument.IsNull( marking, nameof( marking ) );
        Guard.ThrowIf.Argument.IsNull( taken, nameof( taken ) );

        // The mask is built from the kind's letter code in the settings.
        var mark = marking.Masks.ElementCode( kind.LetterCodeIn( marking.LetterCodes ) );
        // Next picks a value that does not clash with the taken codes, and Of renders that value
        // as the code string.
        return mark.Of( mark.Next( taken ) );
    }

    /// <summary>
    /// The element kind that stands for <paramref name="kind"/>.
    /// </summary>
    /// <exception cref="System.ArgumentOutOfRangeException">The value names no element kind.</exception>
    internal static ElementKind KindOf( this SystemElementKind kind )
        => Kinds.TryGetValue( kind, out var found ) ? found : throw new System.ArgumentOutOfRangeException( nameof( kind ), kind, null );

    /// <summary>
    /// The title is looked up through the ASU localization dictionary, so it follows the current
    /// language.
    /// </summary>
    public static string DefaultTitle( this SystemElementKind kind ) => kind.KindOf().DefaultTitle.GetLocalizedString<AsuDbLocalizationDictionary>();
}
