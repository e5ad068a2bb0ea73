using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using Prisarix.Acad;
using Prisarix.Studio;
using System.ComponentModel;
using System;

namespace Prisarix.CAE.GUI
{
	/// <summary>
	/// Редактирование списка объектов начерче.
	/// Список обновляется автоматически.
	/// Для работы необходимо зарегистрировать обработчики в GetItemName,AddItem, DeleteItem.
	/// Редактирование выбранного объект может быть осуществлено в обработчике SelectedIndexChanged.
	/// </summary>
	public class ListToolStrip : UserControl
	{
		/// <summary>
		/// Имя объекта по ссылке
		/// </summary>
		/// <param name="obj">ссылка на объект</param>
		/// <returns>имя объекта</returns>
		public delegate string ItemNameFunc(object obj);

		/// <summary>
		/// Добавление объекта
		/// </summary>
		public delegate object AddItemFunc();

		/// <summary>
		/// Удаление 
		/// </summary>
		/// <param name="list">список обьектов</param>
		/// <param name="itemForDelete">объект для удаления</param>
		public delegate string DeleteItemFunc(IList list, object itemForDelete);

		private readonly List<string> _stringList = new List<string>();
		private IList _objectList;
		private Type _typeOfItem;
		public ItemNameFunc GetItemName;
		public AddItemFunc AddItem;
		public DeleteItemFunc DeleteItem;
		public event EventHandler SelectedIndexChanged;
		public event EventHandler DeleteBtnClick;

		public void OnDeleteBtnClick(EventArgs e)
		{
			DeleteBtnClick?.Invoke(this, e);
		}


		/// <summary>
		/// Создать редактор списка объектов
		/// </summary>
		public ListToolStrip()
		{
			InitializeComponent();

			AddButton = new ToolStripButton();
			AddButton.Image = ImageCache.GetImage(Images.Add);
			_toolStrip.Items.Add(AddButton);
			AddButton.Click += OnAddBtnClick;

			DeleteButton = new ToolStripButton();
			DeleteButton.Image = ImageCache.GetImage(Images.Delete);
			_toolStrip.Items.Add(DeleteButton);
			DeleteButton.Click += OnDeleteBtnClick;
		}

		public ToolStripButton AddButton { get; }

		public ToolStripButton  DeleteButton { get; }



		/// <summary>
		/// Видимость панели инструментов
		/// </summary>
		public bool ToolStripVisible    { set { _toolStrip.Visible = value; } }



		/// <summary>
		/// Установить список объектов. Теперь изменение конкретного прибора можно осуществить из событий
		/// SelectedIndexChanged и DeleteBtnClick.
		/// </summary>
		/// <param name="list">Список объектов</param>
		/// <param name="itemOfType">тип объектов в списке(должен иметь конструктор без параметров).
		/// Один из вариантов добавления нового объекта. Если задано AddItem, то этот параметр не важен
		/// Иначе, пользователь получит нового или сконструированного сам по типу. Можно и null задать. Тогда сделается пустой объект object.
		/// </param>
		public void SetList(IList list, Type itemOfType)
		{
			// The list is held by reference. Add and delete change the caller's list directly.
			_objectList = list;
			_stringList.Clear();
			_typeOfItem = itemOfType;
			UpdateView();
		}

		/// <summary>
		/// Добавить
		/// </summary>
		/// <param name="sender">sender</param>
		/// <param name="arg">arg</param>
		private void OnAddBtnClick(object sender, EventArgs arg)
		{
			object newObject;

			// If no AddItem handler is set, a new item is built with the parameterless constructor
			// of _typeOfItem, or a bare object when no type is set. A null from AddItem cancels
			// the add.
			if (AddItem == null)
			{
				if (_typeOfItem == null)
				{
					newObject = new object();
					_objectList.Add(newObject);
				}
				else
				{
					newObject = Activator.CreateInstance(_typeOfItem);
					_objectList.Add(newObject);
				}
			}
			else
			{
				newObject = AddItem();
				if (newObject == null)
				{
					return;
				}

				_objectList.Add(newObject);
			}

			// The view must be rebuilt before selecting, because the setter maps the object to a
			// list box index.
			UpdateView();
			SelectedItem = newObject;
		}

		/// <summary>
		/// обновить отображение названий объектов
		/// </summary>
		private void UpdateView()
		{
			_stringList.Clear();
			// Rebuilding clears the selection, so Delete is disabled until an item is selected
			// again.
			DeleteButton.Enabled = false;


			foreach (object o in _objectList)
			{
				if (GetItemName != null)
				{
					_stringList.Add(GetItemName(o));
				}
				else
				{
					// Without GetItemName a null item in the list throws here.
					_stringList.Add(o.ToString());
				}
			}

			_listBox.Items.Clear();
			_listBox.Items.AddRange(_stringList.ToArray());
		}

		/// <summary>
		/// Удалить
		/// </summary>
		/// <param name="sender">sender</param>
		/// <param name="arg">arg</param>
		private void OnDeleteBtnClick(object sender, EventArgs arg)
		{
			// Nothing is deleted when no row is selected.
			object forDelete = SelectedItem;
			if(forDelete == null)
			{
				return;
			}

			if (DeleteItem == null)
			{
				_objectList.Remove(forDelete);
			}
			else
			{
				// The string that DeleteItem returns is ignored, and the handler is responsible
				// for removing the item from the list.
				DeleteItem(_objectList, forDelete);
			}
			UpdateView();
			OnDeleteBtnClick(new ObjectArg(forDelete));
		}


		/// <summary>
		/// Включена ли кнопка добавить
		/// </summary>
		public bool AddBtnEnable
		{
			set { AddButton.Enabled = value; }
		}

		/// <summary>
		/// Включена ли кнопка удалить
		/// </summary>
		public bool DeleteBtnEnable
		{
			set { DeleteButton.Enabled = value; }
		}

		/// <summary>
		/// Выбранный объект
		/// </summary>
		public object SelectedItem
		{
			get
			{
				int i = _listBox.SelectedIndex;
				// The list box index is the list index, which holds as long as UpdateView has run
				// after every change to the list.
				if (i < 0 || i >= _objectList.Count)
				{
					return null;
				}

				return _objectList[i];
			}

			set
			{
				// A null value, or an object that is not in the list, leaves the current selection
				// unchanged.
				if (value == null)
				{
					return;
				}

				int i = _objectList.IndexOf(value);
				if (i >= 0 && i < _objectList.Count)
				{
					_listBox.SelectedIndex = i;
					DeleteButton.Enabled = true;
				}

			}
		}

		/// <summary>
		/// Выбран другой объект
		/// </summary>
		/// <param name="sender">вызвавший метод(отправитель)</param>
		/// <param name="e"> параметры</param>
		private void _listBox_SelectedIndexChanged(object sender, EventArgs e)
		{
			object item = SelectedItem;
			// Events fire only for a valid selection, never when the selection is cleared.
			if (item == null)
			{
				return;
			}

			DeleteButton.Enabled = true;

			ObjectArg coe = new ObjectArg(item);
			SelectedIndexChanged?.Invoke(this, coe);
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing"> 
		/// true if managed resources should be disposed; otherwise, false.
		/// </param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}

			base.Dispose(disposing);
		}

		/// <summary>
		/// Инициализация компонентов
		/// </summary>
		private void InitializeComponent()
		{
			_toolStrip = new ToolStrip();
			_listBox = new ListBox();
			SuspendLayout();

			// 
			// _toolStrip
			// 
			_toolStrip.Location = new System.Drawing.Point(0, 0);
			_toolStrip.Name = "_toolStrip";
			_toolStrip.Size = new System.Drawing.Size(150, 25);
			_toolStrip.TabIndex = 1;
			_toolStrip.Text = "toolStrip1";
			// 
			// _listBox
			// 
			_listBox.Dock = DockStyle.Fill;
			_listBox.FormattingEnabled = true;
			_listBox.Location = new System.Drawing.Point(0, 25);
			_listBox.Name = "_listBox";
			_listBox.Size = new System.Drawing.Size(150, 121);
			_listBox.TabIndex = 2;
			_listBox.SelectedIndexChanged += _listBox_SelectedIndexChanged;
			// 
			// ListToolStrip
			// 
			AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			AutoScaleMode = AutoScaleMode.Font;
			Controls.Add(_listBox);
			Controls.Add(_toolStrip);
			Name = "ListToolStrip";
			ResumeLayout(false);
			PerformLayout();

		}

		private System.ComponentModel.IContainer components;
		private ToolStrip _toolStrip;
		private ListBox _listBox;
	}
}
