using System;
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
	/// Вывод в окно "Вывод"
	/// </summary>
	[ToolboxItem(false)]
	public class Output : UserControl, IOutput
	{
		/// <summary>
		/// Окно вывода
		/// </summary>
		private TextBox _TextBox;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private readonly Container components;

		/// <summary>
		/// Инициализирует новый объект <see cref="Output"/>.
		/// </summary>
		public Output()
		{
			InitializeComponent();
			// Font creation failures are ignored and the designer default font is kept.
			try
			{
				// A monospaced font keeps columns of output aligned, since word wrap is off.
				_TextBox.Font = new Font(@"Courier New", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
			}
			catch (Exception)
			{
			}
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
			_TextBox = new System.Windows.Forms.TextBox();
			SuspendLayout();
			// 
			// _TextBox
			// 
			_TextBox.Dock = System.Windows.Forms.DockStyle.Fill;
			_TextBox.HideSelection = false;
			_TextBox.Location = new System.Drawing.Point(0, 0);
			_TextBox.Multiline = true;
			_TextBox.Name = "_TextBox";
			_TextBox.ScrollBars = System.Windows.Forms.ScrollBars.Both;
			_TextBox.Size = new System.Drawing.Size(416, 192);
			_TextBox.TabIndex = 0;
			_TextBox.Text = string.Empty;
			_TextBox.WordWrap = false;
			// 
			// Output
			// 
			Controls.Add(_TextBox);
			Name = "Output";
			Size = new System.Drawing.Size(416, 192);
			ResumeLayout(false);

		}
		#endregion

		#region Output

		/// <summary>
		/// Печатает текст без перехода на новую строку
		/// </summary>
		/// <param name="text">
		/// Печатаемый текст
		/// </param>
		public void Write(string text)
		{
			_TextBox.AppendText(text);
		}

		/// <summary>
		/// Печатает строку текста
		/// </summary>
		/// <param name="text">
		/// Печатаемый текст
		/// </param>
		public void WriteLine(string text)
		{
			_TextBox.AppendText(text);
			// Uses the Windows CR LF pair that a multiline TextBox expects for line breaks.
			_TextBox.AppendText("\r\n");
		}

		/// <summary>
		/// Очищает окно вывода
		/// </summary>
		public void Clear()
		{
			_TextBox.Clear();
		}

	#endregion
	}
}
