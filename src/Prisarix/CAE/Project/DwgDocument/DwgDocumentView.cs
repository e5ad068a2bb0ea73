/*
 * Hosts a drawing document in the studio as a WinForms view that fills itself with one docked tree
 * view. Create stores the document and activates its drawing object, and OnActivate repeats that
 * activation, in both cases with the studio main window hidden around the call.
 */
using Prisarix.CAE.Project.DwgDocument;
using Prisarix.Platform.FormExtension;
using Prisarix.Studio.Attributes;
using Prisarix.Studio.Solution;
using System.ComponentModel;
using System.Windows.Forms;

namespace Prisarix.CAE.Project.DwgDocument;

[ViewAttribute(Name = "Dwg View")]
public sealed class DwgDocumentView : UserControl, IView
{
    private readonly Container? _components;
    private TreeView _treeView = null!;
    /// <summary>
    /// Set only in Create from the document object, so OnActivate depends on Create having run
    /// first.
    /// </summary>
    private IDwgDocument? _dwgDoc;

    public DwgDocumentView()
    {
        InitializeComponent();
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing)
        {
            _components?.Dispose();
        }

        base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
        _treeView = new System.Windows.Forms.TreeView();
        SuspendLayout();
        _treeView.Dock = System.Windows.Forms.DockStyle.Fill;
        _treeView.ImageIndex = -1;
        _treeView.Location = new System.Drawing.Point(0, 0);
        _treeView.Name = "_treeView";
        _treeView.SelectedImageIndex = -1;
        _treeView.Size = new System.Drawing.Size(192, 232);
        _treeView.TabIndex = 0;
        Controls.Add(_treeView);
        Name = "DwgDocumentView";
        Size = new System.Drawing.Size(192, 232);
        ResumeLayout(false);
    }

    #region IView Members

    public Control Control => this;
    public IDocument Document { get; private set; }

    public void Create(IDocument document)
    {
        Document = document;
        _dwgDoc = Document.Object as IDwgDocument;
        // The main window is hidden while the drawing activates and shown again afterwards;
        // activation happens on every view activation as well.
        CaeAddin.Studio.MainForm.Hide();
        // Assumes the document object is an IDwgDocument; any other object leaves the field null
        // and this call throws.
        try
        {
            _dwgDoc!.Activate();
        }
        finally
        {
            CaeAddin.Studio.MainForm.Show();
        }
        ((IView)this).Update();
    }

    void IView.Update()
    {
    }

    void IView.OnActivate()
    {
        CaeAddin.Studio.MainForm.Hide();
        // The finally block brings the main window back even when Activate throws, so a failed
        // activation never leaves the studio hidden.
        try
        {
            _dwgDoc!.Activate();
        }
        finally
        {
            CaeAddin.Studio.MainForm.Show();
        }
    }

    #endregion
}
