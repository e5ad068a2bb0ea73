/*
 * Shows a connection network as a WinForms tree. SetRoots stores the root objects and FillTree
 * rebuilds the tree: each root becomes an indigo node, and the walk starts from the root's first
 * child through BuildTree. BuildTree recurses along each node's edges. For each edge it adds a
 * connector node and an edge node, and it lists the objects nested in joints. On a cyclic edge it
 * adds the target as a leaf instead of recursing. Node text comes from CreateTreeNode: the
 * object's type name, a quoted label for devices, or a localized caption when the object is null.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Prisarix.Acad;
using Prisarix.CAE.Localization;
using Prisarix.CAE.Objects;
using Prisarix.Common.Nets;
using Prisarix.Platform.Localization;
using Prisarix.Studio.Attributes;
using TreeNode = System.Windows.Forms.TreeNode;

namespace Prisarix.CAE
{
	/// <summary>
	/// Компонента отображения структуры проекта.
	/// </summary>
	[View(Name = "Schema View")]
	public class AcadNetView : UserControl
	{
		private TreeView _tree;
		private readonly Container _components;
		/// <summary>
		/// FillTree enumerates this list directly, so SetRoots must supply it before any fill.
		/// </summary>
		private List<IAcadObject> _roots;

		/// <summary>
		/// Конструктор...
		/// </summary>
		public AcadNetView()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Используемые ресурсы.
		/// </summary>
		/// <param name="disposing">Disposing.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && _components is not null)
			{
				_components.Dispose();
			}

			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			_tree = new TreeView();
			SuspendLayout();
			// 
			// _tree
			// 
			_tree.Dock = DockStyle.Fill;
			_tree.ImageIndex = -1;
			_tree.Location = new System.Drawing.Point(0, 0);
			_tree.Name = "_tree";
			_tree.SelectedImageIndex = -1;
			_tree.Size = new System.Drawing.Size(432, 352);
			_tree.TabIndex = 0;
			// 
			// SchemaView
			// 
			Controls.Add(_tree);
			Name = "SchemaView";
			Size = new System.Drawing.Size(432, 352);
			ResumeLayout(false);
		}

		/// <summary>
		/// Контрол.
		/// </summary>
		public Control Control => this;

		internal void FillTree()
		{
			// BeginUpdate and EndUpdate suspend repainting while the tree is cleared and fully
			// rebuilt.
			_tree.BeginUpdate();
			_tree.Nodes.Clear();
			foreach (var node in _roots)
			{
				var treeNode = CreateTreeNode(node);
				treeNode.ForeColor = Color.Indigo;
				treeNode.Text += " (" + node.GetType().Name + ")";

				// Only the first child is passed to BuildTree; the rest of the network is reached
				// by following edges from it.
				if (node.Nodes.Count > 0)
				{
					var firstNode = node.Nodes[0];
					BuildTree(treeNode, firstNode);
				}

				_tree.Nodes.Add(treeNode);
			}

			_tree.ExpandAll();
			_tree.EndUpdate();
		}

		private void BuildTree(TreeNode parent, INode node)
		{
			var treeNode = CreateTreeNode(node);
			parent.Nodes.Add(treeNode);

			if (node is IJointObject joint)
			{
				treeNode.Text = string.Format(CaeProjectLocalizationDictionary._0__Узел_.GetLocalizedString(), treeNode.Text);

				var nestedObjects = GetNestedObjects(joint);

				foreach (var nestedObj in nestedObjects)
				{
					var treeNode2 = CreateTreeNode(nestedObj);
					treeNode2.ForeColor = Color.Green;
					treeNode.Nodes.Add(treeNode2);
				}
			}

			foreach (var edge in node.Edges)
			{
				var edgeNode = new TreeNode();

				edgeNode.Text = string.Format(CaeProjectLocalizationDictionary.Ребро__0__.GetLocalizedString(), edge.Length.ToString("N"));
				edgeNode.Tag = edge;
				edgeNode.ForeColor = Color.Blue;

				TreeNode globalTreeNode, tracerNode;
				// When the source's previous step already uses this tracer, the edge is attached
				// under parent instead of a new tracer node, so a tracer spanning several steps
				// appears once.
				if (edge.Connector is ITraceObject tracer)
				{
					if (edge.Source.PrevStep != null && edge.Source.PrevStep.Connector == tracer)
					{
						// Prev step has our connector. Do not repeat him.
						globalTreeNode = tracerNode = parent;
					}
					else
					{
						tracerNode = CreateTreeNode(tracer);
						tracerNode.Tag = tracer;
						tracerNode.ForeColor = Color.BlueViolet;
						treeNode.Nodes.Add(tracerNode);
						globalTreeNode = tracerNode;
					}
				}
				else
				{
					tracerNode = CreateTreeNode(edge.Connector);
					tracerNode.Tag = edge.Connector;
					tracerNode.ForeColor = Color.Blue;
					if (edge.Connector == null)
					{
						tracerNode.ForeColor = Color.DarkOrange;
					}

					treeNode.Nodes.Add(tracerNode);
					// For a non-tracer connector the walk continues under the edge node, whereas
					// for a tracer it continues under the tracer node or the parent.
					globalTreeNode = edgeNode;
				}

				tracerNode.Nodes.Add(edgeNode);

				// A cyclic edge adds its target as an orange leaf tagged with the low part of its
				// handle and is not followed, which stops the recursion from looping around the
				// cycle.
				if (edge.IsCyclic)
				{
					var endNode = CreateTreeNode(edge.Target);
					if (edge.Target is IAcadObject target)
					{
						endNode.Text += " (" + target.AcId.handle.low + ")";
					}

					endNode.ForeColor = Color.Orange;
					tracerNode.Nodes.Add(endNode);
				}
				else
				{
					BuildTree(globalTreeNode, edge.Target);
				}
			}
		}

		/// <summary>
		/// Keeps a node's AcadObject children except joints, trace segments, traces and tracers;
		/// tracers that are vertical trace objects are kept.
		/// </summary>
		private List<IAcadObject> GetNestedObjects(INode node)
		{
			var rc = new List<IAcadObject>();
			var acadNodes =
				from INode a in node.Nodes
				where a is IAcadObject
				select (IAcadObject)a;

			foreach (var curNode in acadNodes)
			{
				if (curNode is IJointObject)
				{
					continue;
				}

				if (curNode is ITraceObject && !(curNode is Acad.Ifaces.ITraceVerticalObject))
				{
					continue;
				}

				if (curNode is ITraceSegment || curNode is IAcadTrace)
				{
					continue;
				}

				rc.Add(curNode);
			}

			return rc;
		}

		private TreeNode CreateTreeNode(INode? node)
		{
			var str = new StringBuilder();
			if (node != null)
			{
				str.Append(node.GetType().Name);
				if (node is AcadDevice dev)
				{
					str.Append(" '");
					str.Append(dev.Label);
					str.Append("'");
				}
			}
			else
			{
				str.Append(CaeProjectLocalizationDictionary.ПеремычкаДальнейСвязи.GetLocalizedString());
			}

			var tn = new TreeNode
			{
				Text = str.ToString(),
				Tag = node,
			};

			return tn;
		}

		/// <summary>
		/// Установить корни для дерева.
		/// </summary>
		/// <param name="roots">Список корневых объектов.</param>
		public void SetRoots(List<IAcadObject> roots)
		{
			// Assigning roots rebuilds the tree at once.
			_roots = roots;
			FillTree();
		}
	}
}
