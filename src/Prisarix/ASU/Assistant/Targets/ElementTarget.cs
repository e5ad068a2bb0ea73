/*
 * Wraps one system element so rename and delete act on it through the model's systems. Unlike the
 * other targets, its rename takes code and title instead of name and applies each one that is
 * given. Both rename and delete answer with the element's full number.
 */
using System.Collections.Immutable;
using System.Linq;
using Prisarix.ASU.Bridge.Contract.Tools;
using Prisarix.ASU.Core.ProjectModel;
using Prisarix.CAE.AiBridge.Contract;
using Prisarix.Common.Guard;
using Prisarix.ObjectLib.ASU.Db.Project;

namespace Prisarix.ASU.Assistant.Targets;

/// <summary>
/// The target is a system element: its number names it, its code and title move, its delete takes
/// everything under it.
/// </summary>
public sealed class ElementTarget : ProjectTarget
{
    private readonly DbAsuSystemElement _element;

    public ElementTarget(AsuProjectModel model, DbAsuSystemElement element) : base(model)
    {
        ThrowIf.Argument.IsNull(model, nameof(model));
        ThrowIf.Argument.IsNull(element, nameof(element));
        _element = element;
    }

    public override string Rename(RenameArgs args)
    {
        ThrowIf.Argument.IsNull(args, nameof(args));
        // Name is refused outright rather than ignored, the mirror of NameOf refusing code and
        // title on the other targets.
        if (args.Name is not null)
            throw new ToolFailure("invalid_argument", "An element takes code and title, not name");
        // At least one non-blank value is required, and blank values count as not given: code " "
        // with title "Pump" changes only the title.
        if (string.IsNullOrWhiteSpace(args.Code) && string.IsNullOrWhiteSpace(args.Title))
            throw new ToolFailure("invalid_argument", "Give code, title or both");
        // Code is set before title, so a refused code throws before any title change is made.
        if (!string.IsNullOrWhiteSpace(args.Code) && !Model.Systems.SetCode(_element, args.Code))
        {
            // The refusal lists the codes of the parent's children; a top-level element has no
            // parent, so null is passed and the message says "the project".
            var parent = Model.Systems.ParentOf(_element);
            throw new ToolFailure("refused",
                "Code '" + args.Code.Trim() + "' is taken under " + (parent is null ? "the project" : Model.Systems.FullNumber(parent)),
                Model.Systems.ChildrenOf(parent).Select(sibling => sibling.Code).ToImmutableArray());
        }
        if (!string.IsNullOrWhiteSpace(args.Title))
            Model.Systems.SetTitle(_element, args.Title);
        // Read after both changes, so the caller gets the number as it now stands.
        return Model.Systems.FullNumber(_element);
    }

    public override string Delete()
    {
        // Taken before the delete, while the element can still be numbered.
        var number = Model.Systems.FullNumber(_element);
        if (!Model.Systems.Delete(_element))
            throw new ToolFailure("refused",
                "The project's database did not let element " + number
                + " go: part of it may be gone, read the project");
        return "Element " + number + " with everything under it";
    }
}
