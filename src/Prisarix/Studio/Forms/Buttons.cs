/*
 * A user control that shows a single row of standard dialog buttons chosen by flags and keeps that
 * row centred inside itself. At load it removes the buttons whose flags are not set, shrinks the
 * flow panel to fit the rest, and centres it. A button click raises a cancellable event and,
 * unless a subscriber cancels, sets the parent form's DialogResult, marks the control as clicked
 * and closes the form. It also hooks the parent form's FormClosing so that other ways of closing
 * can ask whether to save changes.
 */
using JetBrains.Annotations;
using Prisarix.Platform;
using Prisarix.Platform.Localization;
using Prisarix.Platform.PlatformIfaces;
using Prisarix.Studio.Localization;
using Prisarix.Utils;
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Windows.Forms;
using DialogResult = System.Windows.Forms.DialogResult;
using PlatformDialogResult = Prisarix.Platform.PlatformIfaces.DialogResult;

namespace Prisarix.Studio.Forms
{
	/// <summary>
	/// Элемент управления, содержащий набор стандартных кнопок
	/// </summary>
	public class Buttons : UserControl
	{
		private IContainer components;
		private FlowLayoutPanel _FlowLayout;

		#region Свойства, управляющие содержанием

		/// <summary>
		/// Read only in the Load handler, so it must be set before the control loads; changing it
		/// afterwards neither removes nor restores any button.
		/// </summary>
		public ButtonsFlags ButtonsFlags { get; set; } = ButtonsFlags.OK | ButtonsFlags.Cancel;

		#endregion //Свойства, управляющие содержанием

		public Buttons()
		{
			InitializeComponent();

			ParentChanged += Buttons_ParentChanged;
		}

		#region Привязка и отвязка события в родительской форме

		/// <summary>
		/// Обработчик события прикрепления к родительской форме.
		/// При наличии родительской формы подключает обработчик <see cref="ParentForm_FormClosing"/>
		/// Обработчик неявно остаётся активным до отключения родительской формы вручную.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void Buttons_ParentChanged(object sender, EventArgs e)
		{
			if (ParentForm != null)
			{
				// Removing before adding keeps at most one subscription, even though this runs on
				// every parent change and once more from Load.
				_parentFormClosing ??= ParentForm_FormClosing;
				ParentForm.FormClosing -= _parentFormClosing;
				ParentForm.FormClosing += _parentFormClosing;
			}
		}
		/// <summary>
		/// Cached delegate that the unsubscribe and subscribe lines both use.
		/// </summary>
		private FormClosingEventHandler _parentFormClosing;

		/// <summary>
		/// Обработчик события закрытия родительской формы.
		/// Работает, если установлен <see cref="AskSaveOnFormClose"/>, ни одна кнопка не нажата и отображаются кнопки Ок/Отмена.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void ParentForm_FormClosing(object sender, FormClosingEventArgs e)
		{
			// IsClicked is set before form.Close in ProcessButtonClick, so a close started by one
			// of these buttons skips the prompt.
			if(IsClicked || !AskSaveOnFormClose)
				return;
			// Both flags must be set: for Yes|No the masked value is 0, so no prompt is shown.
			if ((ButtonsFlags & (ButtonsFlags.OK | ButtonsFlags.Cancel)) == (ButtonsFlags.OK | ButtonsFlags.Cancel))
			{
				var messageBox = CwPlatform.ResolveNotNull<IMessageBox>();
				switch (messageBox.Show(StudioKitLocalizationDictionary.СохранитьИзменения_.GetLocalizedString(),
					PlatformLocalizationDictionary.Подтверждение, MessageBoxButton.YesNoCancel,
					MessageBoxImage.Warning))
				{
					// Cancel keeps the form open. Yes and No only choose the DialogResult and let
					// the close go on; any other answer leaves the close untouched.
					case PlatformDialogResult.Cancel:
						e.Cancel = true;
						break;

					// нажатие кнопки "Нет" в предупреждающем окне приводит к закрытию формы без сохранения
					case PlatformDialogResult.No:
						ParentForm.DialogResult = DialogResult.Cancel;
						break;

					// нажатие кнопки "Да" в предупреждающем окне приводит к закрытию формы c сохранением
					case PlatformDialogResult.Yes:
						ParentForm.DialogResult = DialogResult.OK;
						break;
				}
			}
		}

		#endregion //Привязка и отвязка события в родительской форме

		#region Определяемые пользователем события

		public event CancelEventHandler Ignore;
		public event CancelEventHandler Retry;
		public event CancelEventHandler Abort;
		public event CancelEventHandler Yes;
		public event CancelEventHandler No;
		public event CancelEventHandler OK;
		public event CancelEventHandler Cancel;
		public event CancelEventHandler Help;

		private void _Ignore_Click(object sender, EventArgs e)
		{
			ProcessButtonClick(Ignore, DialogResult.Ignore);
		}

		private void _Retry_Click(object sender, EventArgs e)
		{
			ProcessButtonClick(Retry, DialogResult.Retry);
		}

		private void _Abort_Click(object sender, EventArgs e)
		{
			ProcessButtonClick(Abort, DialogResult.Abort);
		}

		private void _Yes_Click(object sender, EventArgs e)
		{
			ProcessButtonClick(Yes, DialogResult.Yes);
		}

		private void _No_Click(object sender, EventArgs e)
		{
			ProcessButtonClick(No, DialogResult.No);
		}

		private void _OK_Click(object sender, EventArgs e)
		{
			ProcessButtonClick(OK, DialogResult.OK);
		}

		private void _Cancel_Click(object sender, EventArgs e)
		{
			ProcessButtonClick(Cancel, DialogResult.Cancel);
		}

		private void _Help_Click(object sender, EventArgs e)
		{
			// Help maps to DialogResult.None, yet it still closes the form unless a handler
			// cancels.
			ProcessButtonClick(Help, DialogResult.None);
		}

		private void ProcessButtonClick(CancelEventHandler handler, DialogResult result)
		{
			// With no parent form nothing happens at all, and the event is not raised either.
			if (ParentForm is { } form)
			{
				if (handler != null)
				{
					var args = new CancelEventArgs();
					handler(this, args);
					// Any subscriber that sets Cancel keeps the form open, and IsClicked stays
					// false.
					if (args.Cancel)
						return;
				}

				form.DialogResult = result;
				IsClicked = true;
				form.Close();
			}
		}
		#endregion //Определяемые пользователем события

		/// <summary>
		/// Свойство возвращает, нажали ли пользователь какую-либо кнопку
		/// </summary>
		public bool IsClicked { get; private set; } = false;

		// <summary>
		// Свойство сообщает, выполнять ли обработку события закрытия формы
		// </summary>
		public bool AskSaveOnFormClose { get; set; }

		private void DialogButtons_Load(object sender, EventArgs e)
		{
			CheckButton(ButtonsFlags.Retry, ButtonRetry);
			CheckButton(ButtonsFlags.Ignore, ButtonIgnore);
			CheckButton(ButtonsFlags.Abort, ButtonAbort);
			CheckButton(ButtonsFlags.Yes, ButtonYes);
			CheckButton(ButtonsFlags.No, ButtonNo);
			CheckButton(ButtonsFlags.OK, ButtonOK);
			CheckButton(ButtonsFlags.Cancel, ButtonCancel);
			CheckButton(ButtonsFlags.Help, ButtonHelp);
			// Repeats the subscription in case the parent form was not yet available when
			// ParentChanged fired.
			Buttons_ParentChanged(this, EventArgs.Empty);

			MakeLayout();
		}

		private void CheckButton(ButtonsFlags flag, Control button)
		{
			// The mask test handles flags of one or more bits. Example: with the default OK|Cancel
			// and flag Yes, the masked value is 0, which differs from Yes, so the Yes button is
			// removed for good.
			if ((ButtonsFlags & flag) != flag)
				_FlowLayout.Controls.Remove(button);

			MakeLayout();
		}

		private void MakeLayout()
		{
			// The designer docks the panel with Fill; without switching Dock to None, the panel
			// would keep the full width and could not be sized to its buttons or moved.
			_FlowLayout.Dock = DockStyle.None;
			// WrapContents is false, so the preferred size is one row of the remaining buttons.
			// For OK and Cancel that is 2 × (75 + 3 + 3) = 162 wide.
			_FlowLayout.Size = _FlowLayout.GetPreferredSize(Size);
			_FlowLayout.PerformLayout();
			MoveToCenter();
		}

		private void MoveToCenter()
		{
			var dialogSize = Size;
			var flowLayoutPanelSize = _FlowLayout.Size;
			// Halving by shift. For a width of 672 and a panel of 162: (672 − 162) >> 1 = 255. If
			// the panel is wider than the control, the offset becomes negative, for example −5 >>
			// 1 = −3.
			int x = (dialogSize.Width - flowLayoutPanelSize.Width) >> 1;
			int y = (dialogSize.Height - flowLayoutPanelSize.Height) >> 1;
			_FlowLayout.Left = x;
			_FlowLayout.Top = y;
		}

		private void DialogButtons_Resize(object sender, EventArgs e)
		{
			// Only moves the panel; its size was fixed in MakeLayout.
			MoveToCenter();
		}

		/// <summary>
		/// Buttons removed at load stay reachable through these properties but are no longer shown
		/// in the panel.
		/// </summary>
		public Button ButtonIgnore { get; private set; }

		public Button ButtonRetry { get; private set; }

		public Button ButtonAbort { get; private set; }

		public Button ButtonYes { get; private set; }

		public Button ButtonNo { get; private set; }

		public Button ButtonOK { get; private set; }

		public Button ButtonCancel { get; private set; }

		public Button ButtonHelp { get; private set; }

		#region Component Designer generated code

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// components can be null, so only a non-null container is disposed before the base
			// cleanup.
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		[SuppressMessage("Style", "IDE0024:Предпочитайте выражения инициализации member'ов для инициализации вложенных объектов")]
		[SuppressMessage("Style", "IDE0017:Выражение инициализации объекта может быть упрощено")]
		private void InitializeComponent()
		{
			ButtonOK = new Button();
			ButtonCancel = new Button();
			ButtonHelp = new Button();
			_FlowLayout = new FlowLayoutPanel();
			ButtonYes = new Button();
			ButtonNo = new Button();
			ButtonRetry = new Button();
			ButtonIgnore = new Button();
			ButtonAbort = new Button();
			_FlowLayout.SuspendLayout();
			SuspendLayout();
			// 
			// _OK
			// 
			ButtonOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			ButtonOK.Location = new Point(408, 3);
			ButtonOK.Name = "_OK";
			ButtonOK.Size = new Size(75, 23);
			ButtonOK.TabIndex = 6;
			ButtonOK.Text = PlatformLocalizationDictionary.Ок.Localize();
			ButtonOK.UseVisualStyleBackColor = true;
			ButtonOK.Click += _OK_Click;
			// 
			// _Cancel
			// 
			ButtonCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			ButtonCancel.Location = new Point(489, 3);
			ButtonCancel.Name = "_Cancel";
			ButtonCancel.Size = new Size(75, 23);
			ButtonCancel.TabIndex = 7;
			ButtonCancel.Text = PlatformLocalizationDictionary.Отмена.Localize();
			ButtonCancel.UseVisualStyleBackColor = true;
			ButtonCancel.Click += _Cancel_Click;
			// 
			// _Help
			// 
			ButtonHelp.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			ButtonHelp.Location = new Point(570, 3);
			ButtonHelp.Name = "_Help";
			ButtonHelp.Size = new Size(75, 23);
			ButtonHelp.TabIndex = 8;
			ButtonHelp.Text = StudioKitLocalizationDictionary.Справка.GetLocalizedString();
			ButtonHelp.UseVisualStyleBackColor = true;
			ButtonHelp.Click += _Help_Click;
			// 
			// _FlowLayout
			//
			_FlowLayout.Controls.Add(ButtonYes);
			_FlowLayout.Controls.Add(ButtonNo);
			_FlowLayout.Controls.Add(ButtonRetry);
			_FlowLayout.Controls.Add(ButtonIgnore);
			_FlowLayout.Controls.Add(ButtonAbort);
			_FlowLayout.Controls.Add(ButtonOK);
			_FlowLayout.Controls.Add(ButtonCancel);
			_FlowLayout.Controls.Add(ButtonHelp);
			_FlowLayout.Dock = DockStyle.Fill;
			_FlowLayout.Location = new Point(0, 0);
			_FlowLayout.Name = "_FlowLayout";
			_FlowLayout.Size = new Size(672, 30);
			_FlowLayout.TabIndex = 3;
			_FlowLayout.WrapContents = false;
			// 
			// _Yes
			// 
			ButtonYes.Location = new Point(3, 3);
			ButtonYes.Name = "_Yes";
			ButtonYes.Size = new Size(75, 23);
			ButtonYes.TabIndex = 1;
			ButtonYes.Text = PlatformLocalizationDictionary.Да.Localize();
			ButtonYes.UseVisualStyleBackColor = true;
			ButtonYes.Click += _Yes_Click;
			// 
			// _No
			// 
			ButtonNo.Location = new Point(84, 3);
			ButtonNo.Name = "_No";
			ButtonNo.Size = new Size(75, 23);
			ButtonNo.TabIndex = 2;
			ButtonNo.Text = PlatformLocalizationDictionary.Нет.GetLocalizedString();
			ButtonNo.UseVisualStyleBackColor = true;
			ButtonNo.Click += _No_Click;
			// 
			// _Retry
			// 
			ButtonRetry.Location = new Point(165, 3);
			ButtonRetry.Name = "_Retry";
			ButtonRetry.Size = new Size(75, 23);
			ButtonRetry.TabIndex = 3;
			ButtonRetry.Text = StudioKitLocalizationDictionary.Повторить.GetLocalizedString();
			ButtonRetry.UseVisualStyleBackColor = true;
			ButtonRetry.Click += _Retry_Click;
			// 
			// _Ignore
			// 
			ButtonIgnore.Location = new Point(246, 3);
			ButtonIgnore.Name = "_Ignore";
			ButtonIgnore.Size = new Size(75, 23);
			ButtonIgnore.TabIndex = 4;
			ButtonIgnore.Text = StudioKitLocalizationDictionary.Пропустить.GetLocalizedString();
			ButtonIgnore.UseVisualStyleBackColor = true;
			ButtonIgnore.Click += _Ignore_Click;
			// 
			// _Abort
			// 
			ButtonAbort.Location = new Point(327, 3);
			ButtonAbort.Name = "_Abort";
			ButtonAbort.Size = new Size(75, 23);
			ButtonAbort.TabIndex = 5;
			ButtonAbort.Text = StudioKitLocalizationDictionary.Прервать.GetLocalizedString();
			ButtonAbort.UseVisualStyleBackColor = true;
			ButtonAbort.Click += _Abort_Click;
			// 
			// Buttons
			// 
			AutoScaleDimensions = new SizeF(6F, 13F);
			AutoScaleMode = AutoScaleMode.Font;
			Controls.Add(_FlowLayout);
			Name = "Buttons";
			Size = new Size(672, 30);
			Load += DialogButtons_Load;
			Resize += DialogButtons_Resize;
			_FlowLayout.ResumeLayout(false);
			ResumeLayout(false);
		}
		#endregion
	}
}
