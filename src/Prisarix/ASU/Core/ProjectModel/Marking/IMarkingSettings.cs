using System;
using Prisarix.ObjectLib.ASU.Db.Marking;

namespace Prisarix.ASU.Core.ProjectModel.Marking;

/// <summary>
/// The marking settings of the project: the masks designations are made by and the letter codes they use.
/// </summary>
public interface IMarkingSettings
{
    /// <summary>The marking masks.</summary>
    MarkingMasks Masks { get; }

    /// <summary>The letter codes.</summary>
    AsuLetterCodes LetterCodes { get; }

    /// <summary>Raised when the masks or the codes change.</summary>
    event EventHandler Changed;
}
