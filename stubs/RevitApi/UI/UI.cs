// A stand-in for the Revit API, written from the callers in the Revit parts.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Media;
using Autodesk.Revit.DB;

namespace Autodesk.Revit.UI
{
    public enum Result { Failed = -1, Succeeded = 0, Cancelled = 1 }

    public interface IExternalCommand
    {
        Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements);
    }

    public interface IExternalApplication
    {
        Result OnStartup(UIControlledApplication application);
        Result OnShutdown(UIControlledApplication application);
    }

    public interface IExternalCommandAvailability
    {
        bool IsCommandAvailable(UIApplication applicationData, CategorySet selectedCategories);
    }

    /// <summary>What the host hands an external command: the UI application and the active view.</summary>
    public class ExternalCommandData
    {
        public ExternalCommandData(UIApplication application)
        {
            Application = application ?? throw new ArgumentNullException(nameof(application));
        }

        public UIApplication Application { get; set; }
        public View View => Application.ActiveUIDocument?.ActiveView;
        public IDictionary<string, string> JournalData { get; set; } = new Dictionary<string, string>();
    }

    /// <summary>The application with its UI: the documents opened in it and the active one.</summary>
    public class UIApplication
    {
        private readonly List<UIDocument> _documents = new List<UIDocument>();

        public UIApplication(ApplicationServices.Application application)
        {
            Application = application ?? throw new ArgumentNullException(nameof(application));
        }

        public ApplicationServices.Application Application { get; }
        public UIDocument ActiveUIDocument { get; private set; }
        public AddInId ActiveAddInId { get; set; }

        /// <summary>Opens the document in the UI and makes it the active one.</summary>
        public UIDocument OpenAndActivateDocument(Document document)
        {
            // This takes a Document that is already open, whereas Revit's OpenAndActivateDocument
            // takes a file path or model path and opens that file.
            var uiDocument = _documents.FirstOrDefault(d => d.Document == document);
            if (uiDocument == null)
                _documents.Add(uiDocument = new UIDocument(document));
            ActiveUIDocument = uiDocument;
            return uiDocument;
        }
    }

    /// <summary>A document as the UI shows it: the selection, the active view and its open views.</summary>
    public class UIDocument
    {
        public UIDocument(Document document)
        {
            Document = document ?? throw new ArgumentNullException(nameof(document));
            Selection = new Selection.Selection(document);
        }

        public Document Document { get; }
        public Selection.Selection Selection { get; }

        public View ActiveView
        {
            get => Document.ActiveView;
            set => Document.ActiveView = value ?? throw new ArgumentNullException(nameof(value));
        }

        /// <summary>
        /// This returns the active view even when it is a schedule or another non-graphical view.
        /// Revit returns the most recently active graphical view in that case.
        /// </summary>
        public View ActiveGraphicalView => Document.ActiveView;

        /// <summary>
        /// This lists only the active view, while Revit lists every view that is open for the
        /// document.
        /// </summary>
        public IList<UIView> GetOpenUIViews() => Document.ActiveView == null ? new List<UIView>() : new List<UIView> { new UIView(Document.ActiveView.Id) };

        /// <summary>The host would start placing instances of the type; the stand-in has no UI and only records the request.</summary>
        public void PostRequestForElementTypePlacement(ElementType elementType) =>
            PendingPlacementType = elementType ?? throw new ArgumentNullException(nameof(elementType));

        public ElementType PendingPlacementType { get; private set; }

        /// <summary>
        /// This does nothing, since there is no screen; Revit redraws the active view.
        /// </summary>
        public void RefreshActiveView() { }
        /// <summary>
        /// This only replaces the selection with the element; Revit's ShowElements also zooms the
        /// open views to bring the element into sight.
        /// </summary>
        public void ShowElements(ElementId elementId) => Selection.SetElementIds(new List<ElementId> { elementId });
    }

    public class UIView
    {
        internal UIView(ElementId viewId) { ViewId = viewId; }
        public ElementId ViewId { get; }

        /// <summary>Zooming needs a screen; the stand-in's views have none, so it changes nothing.</summary>
        public void ZoomToFit() { }
        /// <summary>
        /// The corners are ignored and nothing zooms; Revit zooms and centers the view on that
        /// rectangle.
        /// </summary>
        public void ZoomAndCenterRectangle(XYZ viewCorner1, XYZ viewCorner2) { }
    }

    /// <summary>The application at start-up: its ribbon tabs and panels are kept as plain lists.</summary>
    public class UIControlledApplication
    {
        private readonly List<string> _tabs = new List<string>();
        private readonly List<RibbonPanel> _panels = new List<RibbonPanel>();

        public UIControlledApplication(ApplicationServices.ControlledApplication controlledApplication) { ControlledApplication = controlledApplication; }

        public ApplicationServices.ControlledApplication ControlledApplication { get; }
        public AddInId ActiveAddInId { get; set; }

        public void CreateRibbonTab(string tabName)
        {
            if (_tabs.Contains(tabName))
                throw new Exceptions.ArgumentException($"The tab {tabName} already exists.");
            _tabs.Add(tabName);
        }

        public RibbonPanel CreateRibbonPanel(string panelName) => CreateRibbonPanel("Add-Ins", panelName);

        public RibbonPanel CreateRibbonPanel(string tabName, string panelName)
        {
            if (tabName != "Add-Ins" && !_tabs.Contains(tabName))
                throw new Exceptions.ArgumentException($"There is no tab {tabName}.");
            // Nothing checks for a panel of the same name on the tab, whereas Revit throws an
            // ArgumentException when the tab already has one.
            var panel = new RibbonPanel(tabName, panelName);
            _panels.Add(panel);
            return panel;
        }

        public List<RibbonPanel> GetRibbonPanels(string tabName) => _panels.Where(p => p.TabName == tabName).ToList();
    }

    public class RibbonPanel
    {
        private readonly List<RibbonItem> _items = new List<RibbonItem>();

        internal RibbonPanel(string tabName, string name)
        {
            TabName = tabName;
            Name = name;
        }

        internal string TabName { get; }
        public string Name { get; }
        public string Title { get; set; }
        public bool Enabled { get; set; } = true;
        public bool Visible { get; set; } = true;

        public RibbonItem AddItem(RibbonItemData itemData)
        {
            if (_items.Any(i => i.Name == itemData.Name))
                throw new Exceptions.ArgumentException($"The panel already has an item {itemData.Name}.");
            var item = itemData is PushButtonData button ? new PushButton(button) : new RibbonItem(itemData);
            _items.Add(item);
            return item;
        }

        public IList<RibbonItem> GetItems() => _items.ToList();
        /// <summary>
        /// This adds nothing; Revit places a separator after the panel's last item.
        /// </summary>
        public void AddSeparator() { }
    }

    public abstract class RibbonItemData
    {
        protected RibbonItemData(string name) { Name = name; }
        public string Name { get; }
        public string Text { get; set; }
        public string ToolTip { get; set; }
        public string LongDescription { get; set; }
        public ImageSource ToolTipImage { get; set; }
        internal ContextualHelp ContextualHelp { get; private set; }
        public void SetContextualHelp(ContextualHelp contextualHelp) => ContextualHelp = contextualHelp;
    }

    public class ButtonData : RibbonItemData
    {
        protected ButtonData(string name, string text) : base(name) { Text = text; }
        public ImageSource Image { get; set; }
        public ImageSource LargeImage { get; set; }
    }

    public class PushButtonData : ButtonData
    {
        public PushButtonData(string name, string text, string assemblyName, string className) : base(name, text)
        {
            AssemblyName = assemblyName;
            ClassName = className;
        }

        public string AssemblyName { get; set; }
        public string ClassName { get; set; }
        public string AvailabilityClassName { get; set; }
    }

    public class RibbonItem
    {
        internal RibbonItem(RibbonItemData data)
        {
            Name = data.Name;
            ItemText = data.Text;
            ToolTip = data.ToolTip;
            LongDescription = data.LongDescription;
        }

        public string Name { get; }
        public string ItemText { get; set; }
        public string ToolTip { get; set; }
        public string LongDescription { get; set; }
        public bool Enabled { get; set; } = true;
        public bool Visible { get; set; } = true;
    }

    public class PushButton : RibbonItem
    {
        internal PushButton(PushButtonData data) : base(data)
        {
            AssemblyName = data.AssemblyName;
            ClassName = data.ClassName;
            AvailabilityClassName = data.AvailabilityClassName;
            Image = data.Image;
            LargeImage = data.LargeImage;
        }

        public string AssemblyName { get; }
        public string ClassName { get; }
        public string AvailabilityClassName { get; set; }
        public ImageSource Image { get; set; }
        public ImageSource LargeImage { get; set; }
    }

    public enum ContextualHelpType { None, Url, ContextId, ChmFile }

    public class ContextualHelp
    {
        public ContextualHelp(ContextualHelpType helpType, string helpPath)
        {
            HelpType = helpType;
            HelpPath = helpPath;
        }

        public ContextualHelpType HelpType { get; }
        public string HelpPath { get; set; }
        public string HelpTopicUrl { get; set; }
    }

    public enum TaskDialogIcon
    {
        TaskDialogIconNone = 0,
        TaskDialogIconShield = 0xFFFC,
        TaskDialogIconInformation = 0xFFFD,
        TaskDialogIconError = 0xFFFE,
        TaskDialogIconWarning = 0xFFFF,
    }

    [Flags]
    public enum TaskDialogCommonButtons
    {
        None = 0,
        Ok = 1,
        Yes = 2,
        No = 4,
        Cancel = 8,
        Retry = 16,
        Close = 32,
    }

    public enum TaskDialogResult
    {
        None = 0,
        Ok = 1,
        Cancel = 2,
        Retry = 4,
        Yes = 6,
        No = 7,
        Close = 8,
        CommandLink1 = 1001,
        CommandLink2 = 1002,
        CommandLink3 = 1003,
        CommandLink4 = 1004,
    }

    /// <summary>
    /// A message box. The stand-in has no screen: Show writes the dialog to the trace and answers with the default
    /// button, else the first of its common buttons (Ok, Yes, No, Cancel, Retry, Close), else Close.
    /// </summary>
    public class TaskDialog
    {
        public TaskDialog(string title) { Title = title ?? throw new ArgumentNullException(nameof(title)); }

        public string Title { get; set; }
        public bool TitleAutoPrefix { get; set; } = true;
        public string MainInstruction { get; set; } = string.Empty;
        public string MainContent { get; set; } = string.Empty;
        public string ExpandedContent { get; set; } = string.Empty;
        public string FooterText { get; set; } = string.Empty;
        public TaskDialogIcon MainIcon { get; set; } = TaskDialogIcon.TaskDialogIconNone;
        public TaskDialogCommonButtons CommonButtons { get; set; } = TaskDialogCommonButtons.Close;
        public TaskDialogResult DefaultButton { get; set; } = TaskDialogResult.None;
        public bool AllowCancellation { get; set; } = true;

        public TaskDialogResult Show()
        {
            System.Diagnostics.Trace.WriteLine($"[TaskDialog] {Title}: {MainInstruction} {MainContent}".Trim());
            if (DefaultButton != TaskDialogResult.None)
                return DefaultButton;
            if (CommonButtons.HasFlag(TaskDialogCommonButtons.Ok)) return TaskDialogResult.Ok;
            if (CommonButtons.HasFlag(TaskDialogCommonButtons.Yes)) return TaskDialogResult.Yes;
            if (CommonButtons.HasFlag(TaskDialogCommonButtons.No)) return TaskDialogResult.No;
            if (CommonButtons.HasFlag(TaskDialogCommonButtons.Cancel)) return TaskDialogResult.Cancel;
            if (CommonButtons.HasFlag(TaskDialogCommonButtons.Retry)) return TaskDialogResult.Retry;
            return TaskDialogResult.Close;
        }

        public static TaskDialogResult Show(string title, string mainInstruction) =>
            new TaskDialog(title) { MainInstruction = mainInstruction }.Show();

        public static TaskDialogResult Show(string title, string mainInstruction, TaskDialogCommonButtons buttons) =>
            new TaskDialog(title) { MainInstruction = mainInstruction, CommonButtons = buttons }.Show();
    }
}

namespace Autodesk.Revit.UI.Selection
{
    public enum ObjectType { Nothing = 0, Element = 1, PointOnElement = 2, Edge = 3, Face = 4, LinkedElement = 5, Subelement = 6 }

    public interface ISelectionFilter
    {
        bool AllowElement(Element elem);
        bool AllowReference(Reference reference, XYZ position);
    }

    /// <summary>
    /// The user's selection in a document. With no screen to pick on, a pick takes the first selected element the
    /// filter allows; with none, it is cancelled as when the user presses Esc.
    /// </summary>
    public class Selection
    {
        private readonly Document _document;
        private List<ElementId> _selected = new List<ElementId>();

        internal Selection(Document document) { _document = document; }

        public ICollection<ElementId> GetElementIds() => _selected.Where(id => _document.GetElement(id) != null).ToList();

        public void SetElementIds(ICollection<ElementId> elementIds) =>
            _selected = (elementIds ?? throw new ArgumentNullException(nameof(elementIds))).ToList();

        public Reference PickObject(ObjectType objectType) => PickObject(objectType, null, string.Empty);
        public Reference PickObject(ObjectType objectType, string statusPrompt) => PickObject(objectType, null, statusPrompt);
        public Reference PickObject(ObjectType objectType, ISelectionFilter selectionFilter) => PickObject(objectType, selectionFilter, string.Empty);

        public Reference PickObject(ObjectType objectType, ISelectionFilter selectionFilter, string statusPrompt)
        {
            // objectType is ignored, so a pick for an edge, face or point still gives a reference
            // to the whole element, and the filter's AllowReference is never called. Revit returns
            // a reference to the picked edge, face or point.
            var element = GetElementIds().Select(_document.GetElement).FirstOrDefault(e => selectionFilter == null || selectionFilter.AllowElement(e));
            if (element == null)
                throw new Exceptions.OperationCanceledException("The pick was cancelled: nothing suitable is selected.");
            return new Reference(element);
        }

        /// <summary>
        /// objectType is ignored here as well, so every reference is to a whole element and
        /// AllowReference is never called.
        /// </summary>
        public IList<Reference> PickObjects(ObjectType objectType, ISelectionFilter selectionFilter, string statusPrompt) =>
            GetElementIds().Select(_document.GetElement).Where(e => selectionFilter == null || selectionFilter.AllowElement(e)).Select(e => new Reference(e)).ToList();

        /// <summary>A point needs a click on the screen; the stand-in has none, so the pick is cancelled.</summary>
        public XYZ PickPoint(string statusPrompt) =>
            throw new Exceptions.OperationCanceledException("The pick was cancelled: the stand-in has no screen to pick a point on.");
    }
}
