/*
 * Hosts an AcadNetView that fills the client area of a resizable dialog with a localized title;
 * SetRoots passes the root objects straight to the view, which rebuilds its tree.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Prisarix.Acad;
using Prisarix.CAE.Localization;
using Prisarix.Platform.Localization;

namespace Prisarix.CAE
{
	/// <summary>
	/// Форма Сеть AutoCAD.
	/// </summary>
	public class AcadNetViewForm : Form
	{
		private IContainer? components = null;
		private AcadNetView _NetView;
		
		/// <summary>
		/// Конструктор...
		/// </summary>
		public AcadNetViewForm()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Установить корни для дерева.
		/// </summary>
		/// <param name="objList">Список корневых объектов.</param>
		public void SetRoots(List<IAcadObject> objList)
		{
			// The view replaces its whole tree on each call.
			_NetView.SetRoots(objList);
		}

		/// <summary>
		/// Используемые ресурсы.
		/// </summary>
		/// <param name="disposing">Disposing.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}

			base.Dispose(disposing);
		}

		/// <summary>
		/// The caption is localized once here, so it reflects the language active when the form is
		/// constructed.
		/// </summary>
		private void InitializeComponent()
		{
			_NetView = new AcadNetView();
			SuspendLayout();
			// 
			// _NetView
			// 
			_NetView.Dock = DockStyle.Fill;
			_NetView.Location = new System.Drawing.Point(0, 0);
			_NetView.Name = "_NetView";
			_NetView.Size = new System.Drawing.Size(545, 403);
			_NetView.TabIndex = 0;
			// 
			// AcadNetViewForm
			// 
			AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			AutoScaleMode = AutoScaleMode.Font;
			ClientSize = new System.Drawing.Size(545, 403);
			MinimumSize = new System.Drawing.Size(300, 200);
			Controls.Add(_NetView);
			Name = "AcadNetViewForm";
			ShowIcon = false;
			ShowInTaskbar = false;
			Text = CaeProjectLocalizationDictionary.МастерОтображенияСети.GetLocalizedString();
			ResumeLayout(false);
		}
	}
}
