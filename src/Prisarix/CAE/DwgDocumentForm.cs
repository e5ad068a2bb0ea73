/*
 * Dialog that edits two numbers, the paper scale and the model unit scale. Setting ScaleFactor or
 * UnitScale stores the value and writes it as text into the matching control. Pressing OK parses
 * both controls back into the fields, marks bad input with the error provider and cancels the
 * close. Callers set both properties before showing the dialog and read them after it returns OK.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Prisarix.CAE.Localization;
using Prisarix.Extensions;
using Prisarix.Platform;
using Prisarix.Platform.Localization;

namespace Prisarix.CAE
{
	/// <summary>
	/// Форма документа AutoCAD
	/// </summary>
	public class DwgDocumentForm : Form
	{
		private double scaleFactor;
		private double unitScale;

		private IContainer components;
		private Studio.Forms.Buttons buttons;
		private TableLayoutPanel tableLayoutPanel1;
		private TextBox unitScaleTextBox;
		private ComboBox scaleComboBox;
		private Label scaleLabel;
		private Label unitScaleLabel;
		private ErrorProvider errorProvider;

		/// <summary>
		/// Конструктор
		/// </summary>
		public DwgDocumentForm()
		{
			InitializeComponent();
			FormBorderStyle = FormBorderStyle.FixedSingle;
			MaximizeBox = false;
		}

		/// <summary>
		/// Масштаб бумаги
		/// </summary>
		public double ScaleFactor
		{
			get
			{
				return scaleFactor;
			}
			set
			{
				scaleFactor = value;
				scaleComboBox.Text = DoubleParser.ToString(scaleFactor, null);
			}
		}

		/// <summary>
		/// Масштаб единицы
		/// </summary>
		public double UnitScale
		{
			get
			{
				return unitScale;
			}
			set
			{
				unitScale = value;
				unitScaleTextBox.Text = DoubleParser.ToString(unitScale, null);
			}
		}

		/// <summary>
		/// Returns true on failure, not success; when parsing fails, value keeps its previous
		/// content and the control is flagged with a message naming the field.
		/// </summary>
		bool ParseDouble(Control control, string name, ref double value)
		{
			try
			{
				var text = control.Text;
				value = DoubleParser.Parse(text);
				return false;
			}
			catch (FormatException)
			{
				errorProvider.SetError(control, string.Format(CaeProjectLocalizationDictionary.НеверныйФорматЧисла__0__.GetLocalizedString(), name));
				return true;
			}
		}

		/// <summary>
		/// Old errors are cleared first; |= is used so the second control is still parsed and
		/// flagged even when the first one fails, and any failure keeps the dialog open.
		/// </summary>
		private void buttons_OK(object sender, CancelEventArgs e)
		{
			errorProvider.Clear();
			bool exception = ParseDouble(scaleComboBox, scaleLabel.Text, ref scaleFactor);
			exception |= ParseDouble(unitScaleTextBox, unitScaleLabel.Text, ref unitScale);

			e.Cancel = exception;
		}

		/// <summary>
		/// Освобождение использованных ресурсов.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code

		/// <summary>
		/// Требуемый метод для поддержки конструктора — не изменяйте 
		/// содержимое этого метода с помощью редактора кода.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DwgDocumentForm));
			this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
			this.unitScaleTextBox = new System.Windows.Forms.TextBox();
			this.scaleComboBox = new System.Windows.Forms.ComboBox();
			this.scaleLabel = new System.Windows.Forms.Label();
			this.unitScaleLabel = new System.Windows.Forms.Label();
			this.errorProvider = new System.Windows.Forms.ErrorProvider(this.components);
			this.buttons = new Prisarix.Studio.Forms.Buttons();
			this.tableLayoutPanel1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.errorProvider)).BeginInit();
			this.SuspendLayout();
			// 
			// tableLayoutPanel1
			// 
			this.tableLayoutPanel1.ColumnCount = 5;
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 10F));
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 41.77632F));
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 33.22368F));
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 23F));
			this.tableLayoutPanel1.Controls.Add(this.unitScaleTextBox, 2, 3);
			this.tableLayoutPanel1.Controls.Add(this.scaleComboBox, 2, 2);
			this.tableLayoutPanel1.Controls.Add(this.scaleLabel, 1, 2);
			this.tableLayoutPanel1.Controls.Add(this.unitScaleLabel, 1, 3);
			this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
			this.tableLayoutPanel1.Name = "tableLayoutPanel1";
			this.tableLayoutPanel1.RowCount = 5;
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 48.3871F));
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 51.6129F));
			this.tableLayoutPanel1.Size = new System.Drawing.Size(361, 90);
			this.tableLayoutPanel1.TabIndex = 0;
			// 
			// unitScaleTextBox
			// 
			this.tableLayoutPanel1.SetColumnSpan(this.unitScaleTextBox, 2);
			this.unitScaleTextBox.Dock = System.Windows.Forms.DockStyle.Fill;
			this.unitScaleTextBox.Location = new System.Drawing.Point(150, 47);
			this.unitScaleTextBox.Name = "unitScaleTextBox";
			this.unitScaleTextBox.Size = new System.Drawing.Size(184, 20);
			this.unitScaleTextBox.TabIndex = 3;
			// 
			// scaleComboBox
			// 
			this.tableLayoutPanel1.SetColumnSpan(this.scaleComboBox, 2);
			this.scaleComboBox.Dock = System.Windows.Forms.DockStyle.Fill;
			this.scaleComboBox.FormattingEnabled = true;
			this.scaleComboBox.Location = new System.Drawing.Point(150, 20);
			this.scaleComboBox.Name = "scaleComboBox";
			this.scaleComboBox.Size = new System.Drawing.Size(184, 21);
			this.scaleComboBox.TabIndex = 1;
			// 
			// scaleLabel
			// 
			this.scaleLabel.AutoSize = true;
			this.scaleLabel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.scaleLabel.Location = new System.Drawing.Point(13, 20);
			this.scaleLabel.Margin = new System.Windows.Forms.Padding(3);
			this.scaleLabel.Name = "scaleLabel";
			this.scaleLabel.Size = new System.Drawing.Size(131, 21);
			this.scaleLabel.TabIndex = 0;
			this.scaleLabel.Text = Prisarix.CAE.Localization.CaeProjectLocalizationDictionary.МасштабДокумента1_0.GetLocalizedString();
			this.scaleLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// unitScaleLabel
			// 
			this.unitScaleLabel.AutoSize = true;
			this.unitScaleLabel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.unitScaleLabel.Location = new System.Drawing.Point(13, 47);
			this.unitScaleLabel.Margin = new System.Windows.Forms.Padding(3);
			this.unitScaleLabel.Name = "unitScaleLabel";
			this.unitScaleLabel.Size = new System.Drawing.Size(131, 20);
			this.unitScaleLabel.TabIndex = 2;
			this.unitScaleLabel.Text = Prisarix.CAE.Localization.CaeProjectLocalizationDictionary.МасштабМодели1_0.GetLocalizedString();
			this.unitScaleLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// errorProvider
			// 
			this.errorProvider.ContainerControl = this;
			// 
			// buttons
			// 
			this.buttons.AskSaveOnFormClose = false;
			this.buttons.ButtonsFlags = ((Prisarix.Studio.Forms.ButtonsFlags)((Prisarix.Studio.Forms.ButtonsFlags.OK | Prisarix.Studio.Forms.ButtonsFlags.Cancel)));
			this.buttons.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.buttons.Location = new System.Drawing.Point(0, 90);
			this.buttons.Name = "buttons";
			this.buttons.Size = new System.Drawing.Size(361, 40);
			this.buttons.TabIndex = 1;
			this.buttons.OK += new System.ComponentModel.CancelEventHandler(this.buttons_OK);
			// 
			// DwgDocumentForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(361, 130);
			this.Controls.Add(this.tableLayoutPanel1);
			this.Controls.Add(this.buttons);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MinimumSize = new System.Drawing.Size(437, 189);
			this.Name = "DwgDocumentForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = Prisarix.CAE.Localization.CaeProjectLocalizationDictionary.ФорматЧертежа.GetLocalizedString();
			this.tableLayoutPanel1.ResumeLayout(false);
			this.tableLayoutPanel1.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.errorProvider)).EndInit();
			this.ResumeLayout(false);

		}

		#endregion
	}
}
