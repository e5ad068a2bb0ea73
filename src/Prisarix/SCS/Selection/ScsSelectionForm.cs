/*
 * Dialog that shows a tree of items and returns one item of type T through SelectedObject. SetData
 * adds a root and expands every node. When a node is selected, the form tracks it, or the owner of
 * its container, and enables Choose only when that resolves to T. Choose, or a double-click on a T
 * item, closes the dialog and keeps the selection. Any other way of closing clears the selection
 * in OnFormClosed, using the _chosen flag.
 */
using System;
using System.Windows.Forms;
using Prisarix.Controls.UI;
using Prisarix.Platform.Localization;
using Prisarix.Studio.Forms;
using Prisarix.Studio.Tree;
using Prisarix.ObjectLib.Core.Localization;
using Studio.Kit.FormsToWpf;

namespace Prisarix.SCS.Selection
{
    public sealed class ScsSelectionForm<T> : Form where T : class
    {
        #region Fields

        /// <summary>
        /// Обязательная переменная конструктора.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private TreeControl _treeControl;
        private Button _chooseBtn;
        private Button _closeBtn;
        /// <summary>
        /// Set just before a confirming Close and reset once the form closes, so only Choose and
        /// double-click keep SelectedObject.
        /// </summary>
        private bool _chosen;

        #endregion Fields 

        #region Constructors
        /// <summary>
        /// Инициализирует новый экземпляр метода <see cref="ScsSelectionForm{T}"/>
        /// </summary>
        public ScsSelectionForm()
        {
            InitializeComponent();
            _treeControl.DblClick += this._treeControl_TreeView_MouseDoubleClick;
        }
        #endregion Constructors

        public void SetData(ItemComposite root)
        {
            // The root must also implement IItem, or this cast throws.
            _treeControl.AddRoot((IItem)root);

            _treeControl.ExpandAll();
        }
        #region Events

        /// <summary>
        /// Реализует обработчик события  'Click'.
        /// </summary>
        /// <param name="sender">Объект, вызвавший событие.</param>
        /// <param name="e">Аргументы, сопровождающие событие.</param>
        private void _closeBtn_Click(object sender, System.EventArgs e)
        {
            SelectedObject = null;
            Close();
        }
        /// <summary>
        /// Реализует обработчик события  'Click'.
        /// </summary>
        /// <param name="sender">Объект, вызвавший событие.</param>
        /// <param name="e">Аргументы, сопровождающие событие.</param>
        private void _chooseBtn_Click(object sender, System.EventArgs e)
        {
            _chosen = true;
            Close();
        }

        /// <summary>
        /// Clears the selection when the dialog closes without a choice being made.
        /// </summary>
        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            // Closing without Choose or a double-click, including through the window's own close
            // box, leaves SelectedObject null.
            if (!_chosen)
            {
                SelectedObject = null;
            }
            // The flag is reset so that the same instance, if shown again, starts unconfirmed.
            _chosen = false;
            base.OnFormClosed(e);
        }
        /// <summary>
        /// Реализует обработчик события  'SelectedItemChanged'.
        /// </summary>
        /// <param name="sender">Объект, вызвавший событие.</param>
        /// <param name="e">Аргументы, сопровождающие событие.</param>
        private void _treeControl_SelectedItemChanged(object sender, System.EventArgs e)
        {
            // A node that is itself T is taken directly. Otherwise, for an ItemContainer node, its
            // ContainerOwner is tried. For any other node type, Choose is disabled.
            SelectedObject = _treeControl.SelectedItem as T;
            if (SelectedObject == null)
            {
                ItemContainer container = _treeControl.SelectedItem as ItemContainer;
                if (container == null)
                {
                    _chooseBtn.Enabled = false;
                    return;
                }

                SelectedObject = container.ContainerOwner as T;
            }
            if (SelectedObject == null)
            {
                _chooseBtn.Enabled = false;
                return;
            }

            _chooseBtn.Enabled = true;
        }
        #endregion Events
        #region Public Properties
        /// <summary>
        /// Возвращает выбранный объект.
        /// </summary>
        public T SelectedObject { get; private set; }
        #endregion Public Properties
        private void _treeControl_TreeView_MouseDoubleClick(object sender, System.EventArgs eventArgs)
        {
            // A double-click accepts only nodes that are themselves T. Unlike a single selection,
            // a container node is not resolved to its owner here.
            T item = _treeControl.SelectedItem as T;
			
            if (item != null)
            {
                SelectedObject = item;
                _chosen = true;
                Close();
            }
        }
        #region VS-generated code
        /// <summary>
        /// Освободить все используемые ресурсы.
        /// </summary>
        /// <param name="disposing">истинно, если управляемый ресурс должен быть удален; иначе ложно.</param>
        protected override void Dispose(bool disposing)
        {
            // Disposes the designer container along with the form.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Требуемый метод для поддержки конструктора — не изменяйте 
        /// содержимое этого метода с помощью редактора кода.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            _treeControl = new TreeControl();
            _chooseBtn = new Button();
            _closeBtn = new Button();
            SuspendLayout();
            // 
            // _treeControl
            // 
            _treeControl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            _treeControl.ExpandFilter = null;
            _treeControl.VisibilityFilter = null;
            _treeControl.ItemSorter = null;
            _treeControl.Location = new System.Drawing.Point(1, 1);
            _treeControl.Name = "_treeControl";
            _treeControl.PropertyGrid = null;
            _treeControl.SelectedItem = null;
            _treeControl.SelectionMode = SelectionModeEnum.Single;
            _treeControl.ShowImages = true;
            _treeControl.ShowNodeToolTips = true;
            _treeControl.Size = new System.Drawing.Size(367, 329);
            _treeControl.Sorting = Prisarix.Studio.WPF.TreeControl.SortOrder.ASCENDING;
            _treeControl.TabIndex = 0;
            _treeControl.SelectedItemChanged += this._treeControl_SelectedItemChanged;
            // 
            // _chooseBtn
            // 
            _chooseBtn.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            _chooseBtn.Location = new System.Drawing.Point(212, 345);
            _chooseBtn.Name = "_chooseBtn";
            _chooseBtn.Size = new System.Drawing.Size(75, 23);
            _chooseBtn.TabIndex = 1;
            _chooseBtn.Text = PlatformLocalizationDictionary.Выбрать.Localize();
            _chooseBtn.UseVisualStyleBackColor = true;
            _chooseBtn.Click += this._chooseBtn_Click;
            // 
            // _closeBtn
            // 
            _closeBtn.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            _closeBtn.Location = new System.Drawing.Point(293, 345);
            _closeBtn.Name = "_closeBtn";
            _closeBtn.Size = new System.Drawing.Size(75, 23);
            _closeBtn.TabIndex = 2;
            _closeBtn.Text = PlatformLocalizationDictionary.Закрыть.Localize();
            _closeBtn.UseVisualStyleBackColor = true;
            _closeBtn.Click += this._closeBtn_Click; ;
            // 
            // ScsSelectionForm
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(371, 380);
            MinimumSize = new System.Drawing.Size(300, 200);
            Controls.Add(_closeBtn);
            Controls.Add(_chooseBtn);
            Controls.Add(_treeControl);
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "ScsSelectionForm";
            ShowIcon = false;
            ShowInTaskbar = false;
            StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            Text = ObjectLibCoreLocalizationDictionary.ВыборОбъекта.GetLocalizedString();
            ResumeLayout(false);
        }
        #endregion
        #endregion VS-generated code

    }
}
