/*
 * Lists an enum's items as checkboxes, all checked at the start, and reports the values of the
 * items still checked. Initialize must run before ResultEnumValues returns anything, since the
 * values come only from the items it added.
 */
using Prisarix.Reflection;
using System;
using System.Collections;
using System.Windows.Forms;

namespace Prisarix.CAE
{
    public class EnumCheckListView : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// Stays null until Initialize finds exactly one EnumAttribute on the type; while it is
        /// null, ResultEnumValues is empty.
        /// </summary>
        EnumAttribute eAttr;

        public EnumCheckListView()
        {
            InitializeComponent();
        }
        private void InitializeComponent()
        {
            _list = new System.Windows.Forms.CheckedListBox();
            this.SuspendLayout();
            // 
            // _list
            // 
            _list.CheckOnClick = true;
            _list.Dock = DockStyle.Fill;
            _list.FormattingEnabled = true;
            _list.Location = new System.Drawing.Point(0, 0);
            _list.Name = "_list";
            _list.Size = new System.Drawing.Size(150, 139);
            _list.TabIndex = 0;
            // 
            // EnumCheckListView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(_list);
            this.Name = "EnumCheckListView";
            this.ResumeLayout(false);
        }
        public void Initialize(Type enumType)
        {
            object[] tmpList = enumType.GetCustomAttributes(typeof(EnumAttribute), false);
            // Zero or several attributes leave the list empty; only attributes declared on the
            // type itself are counted.
            if (tmpList.Length != 1)
            {
                return;
            }
            eAttr = tmpList[0] as EnumAttribute;
            if (eAttr == null)
            {
                return;
            }
            foreach (EnumManager.EnumItem item in EnumManager.GetEnumManager(enumType).Values)
            {
                _list.Items.Add(item, true);
            }
        }
        public ArrayList ResultEnumValues
        {
            get
            {
                // A new list is built on each read, so callers may change it freely; values follow
                // the list's item order.
                ArrayList ResultValues = new ArrayList();
                if (eAttr == null)
                {
                    return ResultValues;
                }

                for (int i = 0; i < _list.Items.Count; i++)
                {
                    if (_list.GetItemChecked(i))
                    {
                        EnumManager.EnumItem item = _list.Items[i] as EnumManager.EnumItem;
                        ResultValues.Add(item.Value);
                    }
                }
                return ResultValues;
            }
        }
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.CheckedListBox _list;
    }
}
