/*
 * Form that hosts a StructureComposeControl to show and edit a tree of CAD objects rooted at the
 * object given to SetData. SetData stores the root, sets the caption from its TitleName, passes
 * the root to the control, and subscribes to property changes so the caption can follow title
 * edits. When the form is closed, the root's view is updated and the root is saved if it supports
 * saving. Then the OnAfterCloseAction callback runs.
 */
#region Using directives



using Prisarix.Acad;
using Prisarix.CAE.GUI.TreeAcadObject;
using Prisarix.CAE.Localization;
using Prisarix.Controls.UI;
using Prisarix.Platform.Localization;
using Prisarix.Studio;
using Prisarix.Studio.Forms;
using static Prisarix.Studio.Report;
using Prisarix.Studio.Tree;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

#endregion

namespace Prisarix.CAE
{
	public class StructureComposeForm : Form
	{
		private string _objectTitleName;

		private IContainer components;
		private StructureComposeControl _structureComposeControl;
		private Button _closeBtn;
		private SaveFormPosition _saveFormPosition;

		/// <summary>
		/// Конструктор класса.
		/// </summary>
		public StructureComposeForm()
		{
			InitializeComponent();
			// Assigning the close button as CancelButton lets Escape close the form.
			CancelButton = _closeBtn;
			// This runs after InitializeComponent, which sets the value to false, so this value
			// takes effect.
			ShowInTaskbar = true;
			Closed += (_, __) => { SaveAcadObject(); OnAfterCloseAction?.Invoke(this); };
		}

        private void SaveAcadObject()
        {
            (_acadObject as IObjectView)?.UpdateView(false);
            (_acadObject as Prisarix.Acad.Objects.ISaveObject)?.Save();
        }

        private IAcadObject _acadObject;

		/// <summary>
		/// Установить содержимое.
		/// </summary>
		/// <param name="obj">Корневой объект.</param>
		public void SetData(IAcadObject obj)
		{
			_acadObject = obj;
			UpdateTitle();
			_structureComposeControl.SetData(obj);
			// Subscribed after UpdateTitle, so _objectTitleName already holds the title that
			// OnUpdateTitle compares against.
			_structureComposeControl.PropertyPageControl.PropertyValueChanged += OnUpdateTitle;
		}

		private void UpdateTitle()
		{
			_objectTitleName = _acadObject.TitleName;
			Text = LocalizationManager.Localize(PlatformLocalizationDictionary.ИерархическийПросмотрНесколькихДеревьев) + " (" + _objectTitleName + ")";
		}

		private void OnUpdateTitle(object sender, EventArgs e)
		{
			var control = sender as StructureComposePropertyPageControl;
			// The caption is rebuilt only when the sender is the property page control with a grid
			// and the root's title differs from the cached one.
			if (control?.PropertyGrid != null && _acadObject.TitleName != _objectTitleName)
			{
				UpdateTitle();
			}
		}


		/// <summary>
		/// Элемент управления, реализующий отображение дерева.
		/// </summary>
		public AcadObjectTreeControl TreeControl
		{
			get { return _structureComposeControl.TreeControl; }
		}

        public AfterCloseAction OnAfterCloseAction { get; set; }

        public delegate void AfterCloseAction(StructureComposeForm form);





        /// <summary>
        /// Признак показа формы в следующий раз.
        /// </summary>
        public bool ShowAgain { get; set; }

		private void _closeBtn_Click(object sender, EventArgs e)
		{
			Close();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			StartPosition = FormStartPosition.CenterParent;
			_structureComposeControl = new StructureComposeControl();
			_closeBtn = new Button();
			SuspendLayout();
			// 
			// _structureComposeControl
			// 
			_structureComposeControl.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			_structureComposeControl.Location = new Point(1, 12);
			_structureComposeControl.Name = "_structureComposeControl";
			_structureComposeControl.Size = new Size(713, 411);
			_structureComposeControl.TabIndex = 0;
			_saveFormPosition = new SaveFormPosition();
			// 
			// _closeBtn
			// 
			_closeBtn.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			_closeBtn.Location = new Point(639, 429);
			_closeBtn.Name = "_closeBtn";
			_closeBtn.Size = new Size(75, 23);
			_closeBtn.TabIndex = 1;
			_closeBtn.Text = LocalizationManager.Localize(PlatformLocalizationDictionary.Закрыть);
			_closeBtn.UseVisualStyleBackColor = true;
			_closeBtn.Click += _closeBtn_Click;
			// 
			// _saveFormPosition
			// 
			_saveFormPosition.OwnerForm = this;
			// 
			// StructureComposeForm
			// 
			AutoScaleDimensions = new SizeF(6F, 13F);
			AutoScaleMode = AutoScaleMode.Font;
			ClientSize = new Size(716, 461);
			Controls.Add(_closeBtn);
			Controls.Add(_structureComposeControl);
			Name = "StructureComposeForm";
			ShowIcon = false;
			ShowInTaskbar = false;
			Text = LocalizationManager.Localize(PlatformLocalizationDictionary.ИерархическийПросмотрНесколькихДеревьев);
			ResumeLayout(false);
		}
	}
}
