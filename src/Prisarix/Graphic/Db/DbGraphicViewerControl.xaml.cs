/*
 * Hosts a property grid and a 3D graphic editor for one database object chosen in a tree.
 * SelectObject stores the item, shows it in the grid and passes its IDbGraphic to the view model's
 * geometry control. Imports, block selection, transforms and simplification then change that
 * graphic through the view model, and the grid is refreshed after each change. Every grid edit
 * saves the underlying data object and raises PropertyChanged. Imported graphics pass through
 * SubMeshMerger and SetGraphic, which rejects empty graphics, and import failures are shown as
 * message boxes. Dispose clears the selection and disposes the geometry control.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Microsoft.Win32;
using Prisarix.Data;
using Prisarix.Data.Forms;
using Prisarix.Data.Forms.WPF;
using Prisarix.Extensions;
using Prisarix.Graphic.EntityGraphics;
using Prisarix.Graphic.Interfaces;
using Prisarix.Graphic.Simplifier;
using Prisarix.Platform.FormExtension;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;
using Prisarix.Studio.Forms;
using Prisarix.Studio.Tree;
using Prisarix.Studio.WPF.PropertyGrid;
using Prisarix.Utils.Point3d;
using JetBrains.Annotations;

namespace Prisarix.Graphic.Db;

/// <summary>
/// Контрол для просмотра графики объектов базы данных
/// </summary>
[DbPropertyCustomControl(typeof(DbGraphic))]
public sealed partial class DbGraphicViewerControl : IDbPropertyCustomControl, IDisposable
{
    /// <summary>
    /// Tree item last passed to SelectObject; grid edits save it when it is a data object, and file
    /// imports rename it after the imported file.
    /// </summary>
    private IItemObject _itemObject;

    /// <summary>
    /// Set through ParentForm, which derives the read-only state and block import availability from
    /// it.
    /// </summary>
    private DataBaseWindow _parentForm;
    private readonly IDialogStack _dialogStack;
    private readonly IDbGraphicImporter _graphicImporter;
    private readonly IGraphicViewSimplifyTool _simplifyTool;
    /// <summary>
    /// Optional; when null, block selection and DWG import do nothing, and IFC import uses
    /// ImportIfc instead of ImportIfcByTaskRun.
    /// </summary>
    private readonly ICadGraphicExtractorFromBlock _cadGraphicExtractor;

    /// <summary>
    /// Создает экземпляр контрола
    /// </summary>
    /// <param name="graphicImporter">Класс для импорта графики трехмерных форматов</param>
    /// <param name="simplifyTool">Класс для упрощения трехмерных моделей</param>
    /// <param name="dialogStack">Класс для работы с модальными окнами</param>
    /// <param name="graphicExtractorFromBlock">Класс для работы с блоками AutoCAD (DWG-формат). Может быть null</param>
    /// <exception cref="ArgumentNullException">Если значения <see cref="graphicImporter"/> или <see cref="dialogStack"/> — null</exception>
    public DbGraphicViewerControl
    (IDbGraphicImporter graphicImporter, IGraphicViewSimplifyTool simplifyTool, IDialogStack dialogStack, ICadGraphicExtractorFromBlock graphicExtractorFromBlock = null)
    {
        // The required services are checked before any field is set or InitializeComponent runs;
        // only the CAD extractor may be null.
        Guard.ThrowIf.Argument.IsNull(simplifyTool);
        Guard.ThrowIf.Argument.IsNull(dialogStack);

        Guard.ThrowIf.Argument.IsNull(graphicImporter);
        _cadGraphicExtractor = graphicExtractorFromBlock;
        _graphicImporter = graphicImporter;
        _simplifyTool = simplifyTool;
        _dialogStack = dialogStack;

        // Must run before the next lines, which use GraphicViewerControl and the property grid
        // created from the XAML.
        InitializeComponent();
        GraphicViewerControl.DataContext = ViewModel = new GraphicViewerViewModel();
        // Editing stays off until SelectObject finds a graphic view or SetGraphic installs one.
        ViewModel.IsEditingAvailable = false;

        // PropertyGridNotNull throws if the XAML did not create the grid, so a broken layout fails
        // here rather than later.
        PropertyGridNotNull.PropertyValueChanged += PropertyGridPropertyValueChanged;
    }

    [DisallowNull]
    public GraphicViewerViewModel ViewModel { get; init; }

    /// <summary>
    /// Имя для сохранения позиции и размеров формы
    /// </summary>
    public string SaveFormPositionName { get; set; } = "graphicViewer";

    /// <summary>
    /// Throws NullReferenceException rather than returning null, so callers use the grid without
    /// null checks.
    /// </summary>
    [JetBrains.Annotations.NotNull]
    private PropertyGridView PropertyGridNotNull => _propertyGrid ??
        throw new NullReferenceException();

    /// <summary>
    /// Обработчик сообщения об изменении значения свойства в грид
    /// </summary>
    /// <param name="s"></param>
    /// <param name="eventArgs"></param>
    private void PropertyGridPropertyValueChanged([CanBeNull] object s, EventArgs eventArgs)
    {
        // Only IDataObject items can be persisted; other items still raise PropertyChanged.
        if (_itemObject is Prisarix.Data.IDataObject dataObject)
        {
            // Writes the edited object back through its own data object.
            dataObject.SaveObject(dataObject.Object);
        }

        OnPropertyChanged();
    }

    /// <summary>
    /// Родительская экранная форма по работе с объектами базы данных
    /// </summary>
    public DataBaseWindow ParentForm
    {
        [CanBeNull] get => _parentForm;
        set
        {
            _parentForm = value;
            if (_parentForm != null)
            {
                // Read-only can be turned on here but never off: an existing true value is kept,
                // and a parent that closes on double click also turns it on. Assigning null
                // changes nothing.
                IsReadOnly = IsReadOnly || _parentForm.CloseOnDblClick;
                // Block import is offered only in a form without an owner that does not close on
                // double click.
                ViewModel.IsImportBlockAvailable = !_parentForm.CloseOnDblClick && _parentForm.Owner == null;
            }
        }
    }

    /// <summary>
    /// Выбирает объект из дерева
    /// </summary>
    /// <param name="itemObject">объект</param>
    public void SelectObject([CanBeNull] IItemObject itemObject)
    {
        _itemObject = itemObject;
        PropertyGridNotNull.Select(itemObject);

        // A null item, or an object that is not an IDbGraphic, clears the geometry control's
        // graphic.
        ViewModel.GeometryControl.SelectedDbGraphic = (itemObject?.Object) as IDbGraphic;

        ViewModel.SelectedDbGraphic = ViewModel.GeometryControl.SelectedDbGraphic;
        // Editing is enabled only when the geometry control has built a graphic view for the
        // selection.
        ViewModel.IsEditingAvailable = ViewModel.GeometryControl.GraphicView != null;

        PropertyGridNotNull.PropertyGrid.RefreshPropertyGrid();
    }

    /// <summary>
    /// Происходит при изменении значения свойства в грид
    /// </summary>
    public event EventHandler PropertyChanged;

    /// <summary>
    /// Has no effect; the grid is refreshed by SelectObject, SetGraphic and the simplification
    /// handlers instead.
    /// </summary>
    public void RefreshPropertyGrid()
    {
        // nothing
    }

    private void OnPropertyChanged()
    {
        PropertyChanged?.Invoke(this, EventArgs.Empty);
    }

    /// <summary>
    /// Признак "только чтение"
    /// </summary>
    public bool IsReadOnly
    {
        // The view model holds the value, and the setter keeps the grid's own read-only flag in
        // step with it.
        get => ViewModel.IsReadOnly;
        set
        {
            PropertyGridNotNull.IsReadOnly = value;
            ViewModel.IsReadOnly = value;
        }
    }

    /// <summary>
    /// Таблица свойств
    /// </summary>
    [JetBrains.Annotations.NotNull]
    IPropertyGridControl IDbPropertyCustomControl.PropertyGrid => _propertyGrid ??
        throw new NullReferenceException();

    public bool ShowDescription
    {
        get => PropertyGridNotNull.ShowDescription;
        set => PropertyGridNotNull.ShowDescription = value;
    }

    /// <summary>
    /// The parent form is hidden while the CAD extractor lets the user pick a block, then shown
    /// modally again through the dialog stack. An empty block leaves the current graphic unchanged.
    /// </summary>
    private void SelectBlock_OnClick(object sender, RoutedEventArgs e)
    {
        if (_cadGraphicExtractor == null)
            return;
        ParentForm.Hide();

        var block = _cadGraphicExtractor.GetBlockGraphics();
        if (!block.IsEmpty())
            SetGraphic(new GraphicView(block));

        ParentForm.ShowDialogOnOwner(_dialogStack);
    }

    /// <summary>
    /// Загружает графику модели из 3d формата
    /// </summary>
    /// <param name="extensionDesc">Расширение файла в формате "example files (*.exe)|*.exe"</param>
    /// <param name="importFunc">Метод получения графики из файла</param>
    private void ImportFromFile(string extensionDesc, Func<string, IGraphicView> importFunc)
    {
        try
        {
            var openFileDlg = new OpenFileDialog {Filter = extensionDesc};

            // Returns without a message when the dialog returns false or the chosen file does not
            // exist.
            if (openFileDlg.ShowDialogOnOwner(_dialogStack) is false || !File.Exists(openFileDlg.FileName))
                return;

            var graphic = importFunc.Invoke(openFileDlg.FileName);
            if (graphic is not null)
            {
                // Graphics that SubMeshMerger reports as mergeable are replaced by the merged mesh
                // before they are shown, the same step DbMeshMergerConverter applies to stored
                // objects.
                var mergeHelper = new SubMeshMerger(graphic);
                if (mergeHelper.IsMergeNeeded())
                    graphic = mergeHelper.GetMergedMesh();
                
                SetGraphic(graphic);

                // The item is renamed to the file name without its extension, so models/pump.ifc
                // gives pump.
                _itemObject.Text = Path.GetFileNameWithoutExtension(openFileDlg.FileName);
            }
        }
        catch (EmptyGraphicEntitiesException)
        {
            // Raised by SetGraphic when the import produced no entities, and reported with its own
            // message.
            var caption = PrisarixGraphicLocalizationDictionary.Caption30.GetLocalizedString();
            MessageBox.Show(PrisarixGraphicLocalizationDictionary.Message03.GetLocalizedString(), caption);
        }
        catch
        {
            // Any other failure in the dialog, the importer, the merge or the rename is shown as a
            // general import error and is not rethrown.
            var caption = PrisarixGraphicLocalizationDictionary.Caption30.GetLocalizedString();
            MessageBox.Show(PrisarixGraphicLocalizationDictionary.Message02.GetLocalizedString(), caption);
        }
    }

    private void ImportDwg_OnClick(object sender, RoutedEventArgs e)
        => ImportFromFile("dwg files (*.dwg) | *.dwg", ImportDwg);

    [CanBeNull]
    private IGraphicView ImportDwg(string fileName)
    {
        // Returns null without a CAD extractor or when the file gives an empty block;
        // ImportFromFile then leaves the graphic unchanged.
        if (_cadGraphicExtractor == null)
            return null;

        var block = _cadGraphicExtractor.GetBlockGraphics(fileName);
        if (block.IsEmpty())
            return null;

        return new GraphicView(block);
    }

    private void Import3ds_OnClick(object sender, RoutedEventArgs e)
        => ImportFromFile("3ds max files (*.3ds) | *.3ds", _graphicImporter.Import3Ds);

    /// <summary>
    /// With a CAD extractor present, IFC files go through ImportIfcByTaskRun, otherwise through
    /// ImportIfc. Both receive the window that hosts this control.
    /// </summary>
    private void ImportIfcOnClick(object sender, RoutedEventArgs e)
    {
        if (_cadGraphicExtractor == null)
        {
            ImportFromFile("ifc files (*.ifc) | *.ifc", filePath => _graphicImporter.ImportIfc(filePath, Window.GetWindow(this)));
            return;
        }

        ImportFromFile("ifc files (*.ifc) | *.ifc", filePath => _graphicImporter.ImportIfcByTaskRun(filePath, Window.GetWindow(this)));
    }

    /// <summary>
    /// The filter accepts both the .stp and the .step extension.
    /// </summary>
    private void ImportStepOnClick(object sender, RoutedEventArgs e)
        => ImportFromFile("step files (*.stp, *.step) | *.stp; *.step", filePath => _graphicImporter.ImportStep(filePath, Window.GetWindow(this)));

    /// <summary>
    /// Устанавливает графику детали
    /// </summary>
    /// <param name="graphic">графика детали</param>
    private void SetGraphic(IGraphicView graphic)
    {
        // Rejects a graphic with no entities, so an empty model never replaces the current one;
        // ImportFromFile turns this exception into a message.
        if (graphic.Entities.Count == 0)
            throw new EmptyGraphicEntitiesException();

        ViewModel.GeometryControl.SetGraphic(graphic);
        // Copies the geometry control's resulting graphic to the view model, so the grid refresh
        // that follows shows the new graphic.
        ViewModel.SelectedDbGraphic = ViewModel.GeometryControl.SelectedDbGraphic;
        PropertyGridNotNull.RefreshPropertyGrid();
        // Editing becomes available even when the object had no graphic before.
        ViewModel.IsEditingAvailable = true;
    }

    private void IncreaseScaleItem_OnClick(object sender, RoutedEventArgs e)
        => ViewModel.IncreaseScale();

    private void ReduceScaleItem_OnClick(object sender, RoutedEventArgs e)
        => ViewModel.ReduceScale();

    private void RotateOZItem_OnClick(object sender, RoutedEventArgs e)
        => ViewModel.RotateOz();

    /// <summary>
    /// Each fixed quarter turn passes a unit axis vector and an angle: -90 in the Ckw handlers and
    /// 90 in the Ackw handlers.
    /// </summary>
    private void RotateOZ90СkwItem_OnClick(object sender, RoutedEventArgs e)
        => ViewModel.Rotate(new Point3d(0, 0, 1), fi: -90);

    private void RotateOZ90AckwItem_OnClick(object sender, RoutedEventArgs e)
        => ViewModel.Rotate(new Point3d(0, 0, 1), 90);

    private void RotateOXItem_OnClick(object sender, RoutedEventArgs e)
        => ViewModel.RotateOx();

    private void RotateOX90СkwItem_OnClick(object sender, RoutedEventArgs e)
        => ViewModel.Rotate(new Point3d(1, 0, 0), fi: -90);

    private void RotateOX90AckwItem_OnClick(object sender, RoutedEventArgs e)
        => ViewModel.Rotate(new Point3d(1, 0, 0), fi: 90);

    private void RotateOYItem_OnClick(object sender, RoutedEventArgs e)
        => ViewModel.RotateOy();

    private void RotateOY90СkwItem_OnClick(object sender, RoutedEventArgs e)
        => ViewModel.Rotate(new Point3d(0, 1, 0), fi: -90);

    private void RotateOY90AckwItem_OnClick(object sender, RoutedEventArgs e)
        => ViewModel.Rotate(new Point3d(0, 1, 0), fi: 90);

    /// <summary>
    /// Returns the current graphic's bounding box. It throws NullReferenceException when there is
    /// no geometry control, graphic view or box, so the alignment handlers below need a loaded
    /// graphic.
    /// </summary>
    private Utils.Geometry3d.BoundBox3d GetBoundBox()
    {
        var boundBox = ViewModel.GeometryControl?.GraphicView?.BoundBox;
        if (boundBox is null)
            throw new NullReferenceException();
        return boundBox;
    }

    private void MoveOZItem_OnClick(object sender, RoutedEventArgs e)
    => ViewModel.MoveOz();

    private void MoveUnderXOYItem_OnClick(object sender, RoutedEventArgs e)
    {
        var boundBox = GetBoundBox();
        // Shifting by -Max.Z puts the top of the box on the XOY plane; a box spanning Z 2..5 moves
        // by -5 to span -3..0.
        ViewModel.Move(new Point3d(0, 0, 1), -boundBox.Max.Z);
    }

    private void MoveAboveXOYItem_OnClick(object sender, RoutedEventArgs e)
    {
        var boundBox = GetBoundBox();
        // Shifting by -Min.Z puts the bottom on the plane; Z 2..5 moves by -2 to span 0..3.
        ViewModel.Move(new Point3d(0, 0, 1), -boundBox.Min.Z);
    }

    private void MoveIntoXOYItem_OnClick(object sender, RoutedEventArgs e)
    {
        var boundBox = GetBoundBox();
        // Shifts by minus the box centre, -Min - (Max - Min)/2; Z 2..5 moves by -3.5 to span
        // -1.5..1.5, centred on the plane.
        ViewModel.Move(new Point3d(0, 0, 1), -boundBox.Min.Z - (boundBox.Max.Z - boundBox.Min.Z) / 2);
    }

    private void MoveOXItem_OnClick(object sender, RoutedEventArgs e)
        => ViewModel.MoveOx();

    private void MoveUnderZOYItem_OnClick(object sender, RoutedEventArgs e)
    {
        var boundBox = GetBoundBox();
        // Same alignments as the XOY handlers, but along X against the ZOY plane: top, bottom,
        // then centre.
        ViewModel.Move(new Point3d(1, 0, 0), -boundBox.Max.X);
    }

    private void MoveAboveZOYItem_OnClick(object sender, RoutedEventArgs e)
    {
        var boundBox = GetBoundBox();
        ViewModel.Move(new Point3d(1, 0, 0), -boundBox.Min.X);
    }

    private void MoveIntoZOYItem_OnClick(object sender, RoutedEventArgs e)
    {
        var boundBox = GetBoundBox();
        ViewModel.Move(new Point3d(1, 0, 0), -boundBox.Min.X - (boundBox.Max.X - boundBox.Min.X) / 2);
    }

    private void MoveOYItem_OnClick(object sender, RoutedEventArgs e)
        => ViewModel.MoveOy();

    private void MoveUnderZOXItem_OnClick(object sender, RoutedEventArgs e)
    {
        var boundBox = GetBoundBox();
        // Same alignments along Y against the ZOX plane.
        ViewModel.Move(new Point3d(0, 1, 0), -boundBox.Max.Y);
    }

    private void MoveAboveZOXItem_OnClick(object sender, RoutedEventArgs e)
    {
        var boundBox = GetBoundBox();
        ViewModel.Move(new Point3d(0, 1, 0), -boundBox.Min.Y);
    }

    private void MoveIntoZOXItem_OnClick(object sender, RoutedEventArgs e)
    {
        var boundBox = GetBoundBox();
        ViewModel.Move(new Point3d(0, 1, 0), -boundBox.Min.Y - (boundBox.Max.Y - boundBox.Min.Y) / 2);
    }

    private void EditorRibbon_OnLoaded(object sender, RoutedEventArgs e)
    {
        var ribbon = (EditorRibbon) sender;
        // ClearTitle can only find the title bar once the template is applied, so it is called
        // from Loaded.
        ribbon.ClearTitle();
    }

    private void ChangeLockMode_OnClick(object sender, RoutedEventArgs e)
        => ViewModel.ChangeLockMode();

    private void IncreaseScale_OnKeyDown(object sender, KeyEventArgs e)
        => ProcessEnterCommand(sender, e, ViewModel.IncreaseScaleEnter);

    private void ReduceScale_OnKeyDown(object sender, KeyEventArgs e)
        => ProcessEnterCommand(sender, e, ViewModel.ReduceScaleEnter);

    private void RotateOX_OnKeyDown(object sender, KeyEventArgs e)
        => ProcessEnterCommand(sender, e, ViewModel.RotateOxEnter);

    private void RotateOY_OnKeyDown(object sender, KeyEventArgs e)
        => ProcessEnterCommand(sender, e, ViewModel.RotateOyEnter);

    private void RotateOZ_OnKeyDown(object sender, KeyEventArgs e)
        => ProcessEnterCommand(sender, e, ViewModel.RotateOzEnter);

    private void MoveOX_OnKeyDown(object sender, KeyEventArgs e)
        => ProcessEnterCommand(sender, e, ViewModel.MoveOxEnter);

    private void MoveOY_OnKeyDown(object sender, KeyEventArgs e)
        => ProcessEnterCommand(sender, e, ViewModel.MoveOyEnter);

    private void MoveOZ_OnKeyDown(object sender, KeyEventArgs e)
        => ProcessEnterCommand(sender, e, ViewModel.MoveOzEnter);

    /// <summary>
    /// The size boxes write the entered text into the view model's SizeXText, SizeYText and
    /// SizeZText.
    /// </summary>
    private void SizeX_OnKeyDown(object sender, KeyEventArgs e)
        => ProcessEnterCommand(sender, e, c => ViewModel.SizeXText = c);

    private void SizeY_OnKeyDown(object sender, KeyEventArgs e)
        => ProcessEnterCommand(sender, e, c => ViewModel.SizeYText = c);

    private void SizeZ_OnKeyDown(object sender, KeyEventArgs e)
        => ProcessEnterCommand(sender, e, c => ViewModel.SizeZText = c);

    /// <summary>
    /// Runs the command with the text box's current text only when Enter is pressed. Other keys,
    /// and senders that are not a TextBox, are ignored, so values apply on confirmation and not on
    /// each keystroke.
    /// </summary>
    private static void ProcessEnterCommand(object sender, KeyEventArgs e, Action<string> command)
    {
        if (sender is TextBox input && e.Key == Key.Enter)
            command(input.Text);
    }

    private void ByLayer_Click(object sender, RoutedEventArgs e)
    {
        // Toggles the by-layer flag of the colour entry that the clicked element is bound to;
        // elements bound to anything else are ignored.
        if ((sender as FrameworkElement)?.DataContext is EntityColorViewModel viewModel)
            viewModel.IsByLayer = !viewModel.IsByLayer;
    }

    private void SimplifyGraphic_OnClick(object sender, RoutedEventArgs e)
    {
        // The simplified result goes to the view model through SetSimplifiedGraphic. The undo,
        // apply and cancel handlers below call the matching view model methods, and each handler
        // refreshes the grid so the shown properties match the graphic.
        var simplified = _simplifyTool.Simplify(ViewModel.GraphicView);
        ViewModel.SetSimplifiedGraphic(simplified);
        PropertyGridNotNull.RefreshPropertyGrid();
    }

    private void UndoSimplifyGraphic_OnClick(object sender, RoutedEventArgs e)
    {
        ViewModel.UndoSimplifiedGraphic();
        PropertyGridNotNull.RefreshPropertyGrid();
    }

    private void ApplyGraphic_OnClick(object sender, RoutedEventArgs e)
    {
        ViewModel?.ApplySimplifiedGraphic();
        PropertyGridNotNull.RefreshPropertyGrid();
    }

    private void CancelGraphic_OnClick(object sender, RoutedEventArgs e)
    {
        ViewModel?.CancelSimplifiedGraphic();
        PropertyGridNotNull.RefreshPropertyGrid();
    }
    
    /// <summary>
    /// Clears the selected graphic, then disposes and drops the geometry control; a second call
    /// does nothing harmful because GeometryControl is null-checked.
    /// </summary>
    public void Dispose()
    {
        ViewModel.SelectedDbGraphic = null;
        ViewModel.GeometryControl?.Dispose();
        ViewModel.GeometryControl = null;
    }
}
