using System.Drawing;
using System.Windows.Forms;
using Prisarix.Studio.Tree;

namespace Prisarix.Studio.DocCore
{
	/// <summary>
	/// Окно настроек документов (образцов, профилей): слева дерево настроек, справа свойства
	/// выбранного узла. Правка идёт прямо в переданных настройках; сохраняет их вызывающий.
	/// </summary>
	public class DocSettingsForm : Form
	{
		private readonly TreeView _tree;
		private readonly System.Windows.Forms.PropertyGrid _propertyGrid;

		/// <param name="title">Заголовок окна.</param>
		/// <param name="header">Подпись над деревом настроек.</param>
		public DocSettingsForm(string title, string header)
		{
			Text = title;
			StartPosition = FormStartPosition.CenterParent;
			ShowInTaskbar = false;
			MinimizeBox = false;
			Size = new Size(720, 520);

			_tree = new TreeView { Dock = DockStyle.Fill, HideSelection = false };
			_tree.AfterSelect += (_, e) => _propertyGrid.SelectedObject = e.Node?.Tag;
			var treePanel = new Panel { Dock = DockStyle.Left, Width = 260 };
			treePanel.Controls.Add(_tree);
			treePanel.Controls.Add(new Label { Text = header, Dock = DockStyle.Top, Height = 22 });

			_propertyGrid = new System.Windows.Forms.PropertyGrid { Dock = DockStyle.Fill, ToolbarVisible = false };

			var ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Width = 90 };
			var buttons = new FlowLayoutPanel
			{
				Dock = DockStyle.Bottom,
				FlowDirection = FlowDirection.RightToLeft,
				Height = 40,
				Padding = new Padding(6)
			};
			buttons.Controls.Add(ok);

			Controls.Add(_propertyGrid);
			Controls.Add(new Splitter { Dock = DockStyle.Left });
			Controls.Add(treePanel);
			Controls.Add(buttons);
			AcceptButton = ok;
			CancelButton = ok;
		}

		/// <summary>
		/// Настройки, которые показывает окно; первым выбран их корень.
		/// </summary>
		public SettingsItem Settings { get; private set; }

		public void SetSettings(SettingsItem settings)
		{
			Settings = settings;
			_tree.Nodes.Clear();
			if (settings == null)
			{
				return;
			}

			var root = CreateNode(settings);
			_tree.Nodes.Add(root);
			root.Expand();
			_tree.SelectedNode = root;
		}

		private static TreeNode CreateNode(IItem item)
		{
			var node = new TreeNode(item.Text) { Tag = item };
			if (item is IItemComposite composite)
			{
				foreach (var child in composite.Children)
				{
					node.Nodes.Add(CreateNode(child));
				}
			}

			return node;
		}
	}
}
