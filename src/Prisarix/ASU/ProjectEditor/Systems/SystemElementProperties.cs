using Guard;
using Prisarix.ASU.Core.ProjectModel;
using Prisarix.ASU.ProjectEditor.Localization;
using Prisarix.ASU.ProjectEditor.Shell;
using Prisarix.ObjectLib.ASU.Db.Localization;
using Prisarix.ObjectLib.ASU.Db.Project;
using Prisarix.Reflection;

namespace Prisarix.ASU.ProjectEditor.Systems;

/// <summary>What the properties panel lists for a selected system element — its nature, the
/// code, the title and the positional number.</summary>
public class SystemElementProperties
    {
    private readonly AsuProjectModel    _model;
    private readonly DbAsuSystemElement _element;
    private readonly IEditorDialogs _dialogs;

    /// <summary>Starts a new instance, opened on a stored system element.</summary>
    /// <param name="model">The project model, never <see langword="null"/>.</param>
    /// <param name="element">The element, never <see langword="null"/>.</param>
    /// <param name="dialogs">The dialogs, never <see langword="null"/>.</param>
    /// <exception cref="ArgumentNullException"><paramref name="model"/>,
    /// <paramref name="element"/> or <paramref name="dialogs"/> is <see langword="null"/>.</exception>
    public SystemElementProperties(AsuProjectModel model, DbAsuSystemElement element, IEditorDialogs dialogs)
        {
        // All three are required; each is checked so the failing one is named in the exception.
        ThrowIf.Argument.IsNull(model);
        ThrowIf.Argument.IsNull(element);
        ThrowIf.Argument.IsNull(dialogs);

        _model   = model;
        _element = element;
        _dialogs = dialogs;
        }

    /// <summary>The element's nature — read only.</summary>
    [PropertyOrder(1)]
    [Property(Text = AsuDbLocalizationDictionary.Kind, ReadOnly = true)]
    public string Kind => EnumManager.GetStringValue(_element.Kind);

    /// <summary>The element's code, unique among the project's elements.</summary>
    /// <exception cref="ArgumentNullException">The value is <see langword="null"/>.</exception>
    [PropertyOrder(2)]
    [Property(Text = AsuDbLocalizationDictionary.Code)]
    public string Code
        {
        // Reads straight from the stored element, so the panel shows the code the model actually
        // kept, not the value last typed.
        get => _element.Code;
        set
            {
            ThrowIf.Argument.IsNull(value);

            // SetCode returns false when the code is refused, for instance when another element
            // already uses it; the element then keeps its old code and the user is warned.
            if (!_model.Systems.SetCode(_element, value))
                _dialogs.WarnNameRefused(value, AsuProjectEditorLocalizationDictionary.КодЗанят);
        }
        }

    /// <summary>The element's title.</summary>
    /// <exception cref="ArgumentNullException">The value is <see langword="null"/>.</exception>
    [PropertyOrder(3)]
    [Property(Text = AsuDbLocalizationDictionary.Title)]
    public string Title
        {
        get => _element.Title;
        set
            {
            ThrowIf.Argument.IsNull(value);

            // No uniqueness rule applies to titles, so the result is not checked.
            _model.Systems.SetTitle(_element, value);
            }
        }

    /// <summary>The element's positional number along the project tree — read only.</summary>
    [PropertyOrder(4)]
    [Property(Text = AsuProjectEditorLocalizationDictionary.ПолныйНомер, ReadOnly = true)]
    public string FullNumber => _model.Systems.FullNumber(_element);
    }
