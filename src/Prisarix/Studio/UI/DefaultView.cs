using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Prisarix.Studio.Attributes;
using Prisarix.Studio.UI.Forms;
using Prisarix.Studio.Core.Localization;
using Prisarix.Studio.Solution;
using Prisarix.Platform.Localization;

namespace Prisarix.Studio.UI
{
	/// <summary>
	/// Вид по умолчанию
	/// </summary>
	[ToolboxItem(false)]
	[View(Name = "Default")]
	public class DefaultView : UserControl, IView
	{
		private System.Windows.Forms.Label label1;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private readonly Container components;

		/// <summary>
		/// Инициализирует новый объект <see cref="DefaultView"/>
		/// </summary>
		public DefaultView()
		{

			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
				components?.Dispose();
			base.Dispose(disposing);
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			label1 = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// label1
			// 
			label1.Dock = System.Windows.Forms.DockStyle.Fill;
			label1.Name = "label1";
			label1.Size = new System.Drawing.Size(304, 256);
			label1.TabIndex = 0;
			label1.Text = LocalizationManagerExtension.GetLocalizedString(StudioCoreLocalizationDictionary.StudioCoreDefaultView);
			label1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// UndefinedView
			// 
			this.Controls.AddRange(new Control[] {
			label1});
			this.Name = "UndefinedView";
			this.Size = new System.Drawing.Size(304, 256);
			this.Resize += new System.EventHandler(this.UndefinedView_Resize);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Keeps the label filling the client area and repaints at once so the centred text follows
		/// the new size.
		/// </summary>
		private void UndefinedView_Resize(object sender, System.EventArgs e)
		{
			label1.Size = ClientSize;
			Update();
		}

		/// <summary>
		/// Document container for View
		/// </summary>
		public IDocument Document { get; private set; }

		/// <summary>
		/// Представляет окно Studio
		/// </summary>
		public System.Windows.Forms.Control Control => this;

		/// <summary>
		/// Представление с данными открыто 
		/// </summary>
		public bool IsOpen { get; set; }

		/// <summary>
		/// Создание нового окна
		/// </summary>
		/// <param name="document">
		/// Создаваемый документ.
		/// </param>
		public void Create(IDocument document)
		{
			Document = document;
		}

		public void OnActivate()
		{
		}

		/// <summary>
		/// Explicit implementation routes the view interface's Update to the control's repaint.
		/// </summary>
		void IView.Update()
		{
			Update();
		}
	}
}
