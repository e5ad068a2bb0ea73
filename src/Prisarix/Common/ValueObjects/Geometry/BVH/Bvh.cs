using System;
using System.Collections.Generic;
using JetBrains.Annotations;
using Prisarix.Common.Guard;
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.InternationalSystemOfUnits.Access;
using Prisarix.Common.ValueObjects.Common;
using Prisarix.Extensions;

namespace Prisarix.Common.ValueObjects.Geometry.BVH
{
	[PublicAPI]
	public sealed class Bvh<T>
	{
		private readonly Dictionary< T, BvhNode< T > > _valuesToNodes = new Dictionary< T, BvhNode< T > >();
		private readonly double                        _intersectionTolerance;

		/// <summary>
		///  Создание дерева BVH без объектов.
		/// </summary>
		public Bvh()
			: this(Meter.Zero)
		{
		}

		/// <summary>
		///  Создание дерева BVH без объектов.
		/// </summary>
		/// <param name="intersectionTolerance"> Погрешность для проверки обхватывающего объёма. </param>
		public Bvh(Meter intersectionTolerance)
		{
			// Stored as a plain double in meters. It inflates every stored box on all sides.
			_intersectionTolerance = ValueObjectsAccess.Meter.ValueInMeter(intersectionTolerance);
		}

		/// <summary>
		///  Создание дерева BVH путём разделения объектов, центры которых попадают в разные половинки списка.
		///  Разделение проходит так, чтобы разница значений попавших в разные половинки была максимальной.
		///  Если получилась пустая половинка, середина берётся равной половине количества объектов.
		/// </summary>
		/// <param name="values"> Значения для хранения в дереве. Не допускаются значения null и повторяющиеся значения. </param>
		public Bvh(IEnumerable< BvhValue< T > > values)
			: this(values, Meter.Zero)
		{
		}

		/// <summary>
		///  Создание дерева BVH путём разделения объектов, центры которых попадают в разные половинки списка.
		///  Разделение проходит так, чтобы разница значений попавших в разные половинки была максимальной.
		///  Если получилась пустая половинка, середина берётся равной половине количества объектов.
		/// </summary>
		/// <param name="values"> Значения для хранения в дереве. Не допускаются значения null и повторяющиеся значения. </param>
		/// <param name="intersectionTolerance"> Погрешность для проверки обхватывающего объёма. </param>
		public Bvh(IEnumerable< BvhValue< T > > values, Meter intersectionTolerance)
			: this(intersectionTolerance)
		{
			Guard.ThrowIf.Argument.IsNull(values);
			// The pooled list is returned on dispose. Values are copied into it with their boxes
			// already inflated by the tolerance.
			using var handler = ListPool< BvhUntypedValue< T > >.Instance.GetHandler(out var untypedValues);
			foreach (var (value, boundingBox) in values)
			{
				// Each value is registered in the dictionary only when its leaf is set up. A
				// duplicate value therefore throws from Dictionary.Add partway through the build.
				untypedValues.Add(new BvhUntypedValue< T >(value, ToUntypedBoundingBoxWithTolerance(boundingBox)));
			}

			if (untypedValues.Count == 0)
			{
				return;
			}

			if (untypedValues.Count == 1)
			{
				var untypedValue = untypedValues[ 0 ];
				Root = CreateAndRememberLeafNode(untypedValue.Value, untypedValue.BoundingBox);
				return;
			}

			// The split is iterative with an explicit stack rather than recursive, so deep trees
			// cannot overflow the call stack.
			using var _ = StackPool< (BvhNode< T >?, NonEmptyBvhValuesListSegment< T >) >.Instance.GetHandler(out var nodesStack);
			// Nodes are pushed here in creation order, so every parent sits below its children.
			// Popping later visits children before parents, and each inner box is computed from
			// finished child boxes.
			using var __ = StackPool< BvhNode< T > >.Instance.GetHandler(out var parentNodes);
			// Capacity equals the value count, which covers all inner nodes: a binary tree with n
			// leaves has n-1 inner nodes.
			parentNodes.EnsureCapacity(untypedValues.Count);
			Root = new BvhNode< T >();
			nodesStack.Push((Root, new NonEmptyBvhValuesListSegment< T >(untypedValues)));
			parentNodes.Push(Root);
			while (nodesStack.Count > 0)
			{
				var (newNode, segment) = nodesStack.Pop();
				if (segment.Count == 1)
				{
					var untypedValue = segment[ 0 ];
					SetupAndRememberLeafNode(newNode, untypedValue);
				}
				else
				{
					// With exactly two values the split is always one and one, so the axis search
					// is skipped.
					int half = 1;
					if (segment.Count != 2)
					{
						half = SplitCentersAlongGreatestAxis(segment);
					}

					// A split that leaves one side empty falls back to an even split by count. For
					// example, 5 values with equal centers give 2 and 3.
					if (half == 0 || half == segment.Count)
					{
						half = segment.Count / 2;
					}

					var (firstChild, secondChild) = segment.SplitAt(half);
					newNode.FirstChild  = new BvhNode< T >();
					newNode.SecondChild = new BvhNode< T >();
					nodesStack.Push((newNode.FirstChild, firstChild));
					nodesStack.Push((newNode.SecondChild, secondChild));
					parentNodes.Push(newNode.FirstChild);
					parentNodes.Push(newNode.SecondChild);
				}
			}

			// This pass runs bottom-up and fills the inner-node boxes that the loop above left
			// unset.
			while (parentNodes.TryPop(out var node))
			{
				node.InvalidateBoundingBox();
			}
		}

		/// <summary>
		///  Корневой узел дерева.
		/// </summary>
		[Obsolete( "Use property Root instead" )]
		private BvhNode< T >? _root = null;

		internal BvhNode< T >? Root
		{
			get => _root;
			private set
			{
				_root = value;
				// Clears the new root's parent link, so the upward walks in
				// InvalidateBoundingBoxesToRoot and FindFirstParentIncludingBoundingBox stop at
				// the root.
				_root?.ResetParent();
			}
		}

		/// <summary>
		///  Количество объектов в дереве BVH.
		/// </summary>
		public int Count => _valuesToNodes.Count;

		/// <summary>
		///  Значения, хранимые в дереве.
		/// </summary>
		public IEnumerable< T > Values => _valuesToNodes.Keys;

		/// <summary>
		///  Метод для получения габаритов всего дерева BVH вместе с объектами.
		/// </summary>
		/// <param name="boundingBox"> Полученные из дерева габариты. </param>
		/// <returns> true - габариты объектов получены, объекты есть в дереве. Иначе false. </returns>
		[Pure]
		public bool TryGetSceneBoundingBox(out BoundingBox3D boundingBox)
		{
			if (Root == null)
			{
				boundingBox = default;
				return false;
			}

			// The returned box still includes the tolerance inflation, so it is larger than the
			// union of the input boxes.
			boundingBox = Root.BoundingBox.ToBoundingBox3D();

			return true;
		}

		/// <summary>
		///  Проверка наличия значения в дереве.
		/// </summary>
		/// <param name="value"> Объект для проверки. </param>
		/// <returns> Признак наличия объекта в дереве. </returns>
		[Pure]
		public bool Contains(T value)
		{
			return _valuesToNodes.ContainsKey(value);
		}

		/// <summary>
		///  Получение габаритов объекта, сохранённых в дереве.
		/// </summary>
		/// <param name="value"> Значение, для которого получаются габариты. </param>
		/// <param name="boundingBox"> Габариты для переданного объекта. </param>
		/// <returns>
		///  true - габариты объекта получены, объект был в дереве.
		///  false - объект не сохранен в дереве.
		/// </returns>
		[Pure]
		public bool TryGetBoundingBox(T value, out BoundingBox3D boundingBox)
		{
			if (_valuesToNodes.TryGetValue(value, out var node))
			{
				// This is the stored inflated box, not the box that was passed to Add.
				boundingBox = node.BoundingBox.ToBoundingBox3D();
				return true;
			}

			boundingBox = default;
			return false;
		}

		/// <summary>
		///  Очистить дерево BVH.
		/// </summary>
		public void Clear()
		{
			Root = null;
			_valuesToNodes.Clear();
		}

		/// <summary>
		///  Добавление объекта в дерево BVH.
		/// </summary>
		/// <param name="value"> Добавляемый объект. </param>
		/// <param name="boundingBox"> Габариты объекта. Должны быть инициализированы. </param>
		public void Add(T value, in BoundingBox3D boundingBox)
		{
			Guard.ThrowIf.Argument.IsNull(value);
			Guard.ThrowIf.Argument.IsStructNotInitialized(!boundingBox.IsNone(), nameof(boundingBox));
			var newNode = CreateAndRememberLeafNode(value, ToUntypedBoundingBoxWithTolerance(boundingBox));
			if (Root == null)
			{
				Root = newNode;
				return;
			}

			InsertNode(Root, newNode);
		}

		private void InsertNode(BvhNode< T > root, BvhNode< T > nodeToInsert)
		{
			var nodeToCombine = FindNodeToMergeWith(root, nodeToInsert.BoundingBox);
			var parent        = nodeToCombine.Parent;
			// The new inner node takes both nodes as children and replaces the chosen node at its
			// old position.
			var tempNode      = new BvhNode< T >(nodeToInsert, nodeToCombine);
			if (parent == null)
			{
				Root = tempNode;
				return;
			}

			parent.ReplaceChild(nodeToCombine, tempNode);
			// The new inner node already has its box. Only the ancestors above it need refitting.
			InvalidateBoundingBoxesToRoot(parent);
		}

		/// <summary>
		///  Удалить объект из дерева BVH.
		/// </summary>
		/// <param name="value"> Значение, которое нужно удалить из дерева. Не допускается null. </param>
		/// <returns> Удалён ли объект из дерева. </returns>
		public bool Remove(T value)
		{
			Guard.ThrowIf.Argument.IsNull(value);
			if (!_valuesToNodes.Remove(value, out var node))
			{
				return false;
			}

			RemoveNode(node);
			return true;
		}

		private void RemoveNode(BvhNode< T > node)
		{
			var parent = node.Parent;
			if (parent == null)
			{
				Root = null;
				return;
			}

			// The parent becomes a one-child node, so it is dropped and the sibling moves up into
			// its place.
			var sibling     = parent.GetAnotherChild(node);
			var grandParent = parent.Parent;
			if (grandParent == null)
			{
				// The removed node's parent was the root, so the sibling becomes the new root and
				// its parent link is cleared.
				Root = sibling;
				return;
			}

			grandParent.ReplaceChild(parent, sibling);
			InvalidateBoundingBoxesToRoot(grandParent);
		}

		/// <summary>
		///  Перестроение дерева в соответствии с обновление объектов. Обновление происходит снизу-вверх дерева (от листьев).
		///  Если объект не обновился, НЕ обновляется вышестоящее дерево.
		/// </summary>
		/// <param name="value"> Значение для обновления. Не допускается null. </param>
		/// <param name="boundingBox"> Обновлённые габариты для переданного объекта. Должны быть инициализированы. </param>
		public void AddOrUpdate(T value, in BoundingBox3D boundingBox)
		{
			Guard.ThrowIf.Argument.IsNull(value);
			Guard.ThrowIf.Argument.IsStructNotInitialized(!boundingBox.IsNone(), nameof(boundingBox));
			if (!_valuesToNodes.TryGetValue(value, out var node))
			{
				Add(value, boundingBox);
				return;
			}

			UpdateNode(node, boundingBox);
		}

		private void UpdateNode(BvhNode< T > node, in BoundingBox3D boundingBox)
		{
			var newBoundingBox = ToUntypedBoundingBoxWithTolerance(boundingBox);
			// Returns false when the box did not change. In that case the tree above is left
			// untouched.
			if (!node.InvalidateBoundingBox(newBoundingBox))
			{
				return;
			}

			var parent = node.Parent;
			if (parent == null)
			{
				return;
			}

			// This finds the closest ancestor whose box already contains the new box. If that
			// ancestor is the direct parent, a refit is enough. Otherwise the leaf is detached and
			// reinserted below that ancestor, keeping its dictionary entry.
			var parentToSplit = FindFirstParentIncludingBoundingBox(node, newBoundingBox);
			// No ancestor contains the new box, so reinsertion starts from the whole tree.
			parentToSplit ??= Root;
			if (parentToSplit == parent)
			{
				InvalidateBoundingBoxesToRoot(parent);
				return;
			}

			RemoveNode(node);
			InsertNode(parentToSplit, node);
		}

		/// <summary>
		///  Обход дерева BVH по объектам без функции сравнения.
		/// </summary>
		/// <param name="position"> Точка для проверки. </param>
		/// <param name="handler"> Функция для вызова для каждого подходящего объекта. Не допускается null. </param>
		public void Traverse(in Position3D position, Action< T > handler)
		{
			Guard.ThrowIf.Argument.IsNull(handler);
			Traverse(position, new Action< T, Action< T > >((value, a) => a(value)), handler);
		}

		public void Traverse< TContext >(in Position3D position, Action< T, TContext > handler, TContext context)
		{
			Guard.ThrowIf.Argument.IsNull(context);
			Guard.ThrowIf.Argument.IsNull(handler);
			// A point query is run as a zero-size box. Stored boxes carry the tolerance, so points
			// within the tolerance of an object still match.
			var boundingBox = new BoundingBox3D(in position, in position);
			Traverse(boundingBox, handler, context);
		}

		public void Traverse(in BoundingBox3D boundingBox, Action< T > handler)
		{
			Guard.ThrowIf.Argument.IsNull(handler);
			Traverse(boundingBox, new Action< T, Action< T > >((value, a) => a(value)), handler);
		}

		public void Traverse< TContext >(in BoundingBox3D boundingBox, Action< T, TContext > handler, TContext context)
		{
			if (Root == null)
			{
				return;
			}

			// The query box is not inflated. The tolerance applies only once, through the stored
			// boxes.
			var nodeBoundingBox = new UntypedBoundingBox(boundingBox);
			using var _ = StackPool< BvhNode< T > >.Instance.GetHandler(out var stack);
			stack.Push(Root);
			while (stack.TryPop(out var node))
			{
				if (!node.BoundingBox.Intersects(nodeBoundingBox))
				{
					continue;
				}

				if (node.IsLeaf)
				{
					// A leaf's box is tested before its value is passed on, so the handler only
					// receives values whose inflated box overlaps the query. The order of results
					// is not sorted.
					handler(node.Value, context);
				}
				else
				{
					stack.Push(node.FirstChild);
					stack.Push(node.SecondChild);
				}
			}
		}

		private UntypedBoundingBox ToUntypedBoundingBoxWithTolerance(in BoundingBox3D boundingBox)
		{
			var unTypedBoundingBox = new UntypedBoundingBox(boundingBox);
			// Example: with a tolerance of 0.1 m, a box from 0 to 1 along each axis is stored as
			// -0.1 to 1.1.
			var min                = new UntypedPosition(unTypedBoundingBox.Min.X - _intersectionTolerance, unTypedBoundingBox.Min.Y - _intersectionTolerance, unTypedBoundingBox.Min.Z - _intersectionTolerance);
			var max                = new UntypedPosition(unTypedBoundingBox.Max.X + _intersectionTolerance, unTypedBoundingBox.Max.Y + _intersectionTolerance, unTypedBoundingBox.Max.Z + _intersectionTolerance);
			return new UntypedBoundingBox(min, max);
		}

		private void SetupAndRememberLeafNode(BvhNode< T > node, in BvhUntypedValue< T > value)
		{
			node.Value = value.Value;
			node.BoundingBox = value.BoundingBox;
			// Duplicate values throw here.
			_valuesToNodes.Add(value.Value, node);
		}

		private BvhNode< T > CreateAndRememberLeafNode(T value, in UntypedBoundingBox boundingBox)
		{
			var newNode = new BvhNode< T >(value, boundingBox);
			_valuesToNodes.Add(value, newNode);
			return newNode;
		}

		private static int GetDivisionAxis(in NonEmptyBvhValuesListSegment< T > values)
		{
			// The loop starts from the extreme positions, so the first center sets both min and
			// max.
			var min = UntypedPosition.MaxPosition;
			var max = UntypedPosition.MinPosition;
			for (var i = 0; i < values.Count; i++)
			{
				var center = values[ i ].Center;
				min = UntypedPosition.MinByAll(min, center);
				max = UntypedPosition.MaxByAll(max, center);
			}

			var xDifference = max.X - min.X;
			var yDifference = max.Y - min.Y;
			var zDifference = max.Z - min.Z;
			// On equal spread the later axis wins. For example, when the X and Y spreads are
			// equal, Y or Z is chosen.
			if (xDifference > yDifference)
			{
				return xDifference > zDifference ? 0 : 2;
			}

			return yDifference > zDifference ? 1 : 2;
		}

		private static int SplitCentersAlongGreatestAxis(in NonEmptyBvhValuesListSegment< T > values)
		{
			return BvhSplitAlgorithms< NonEmptyBvhValuesListSegment< T >, BvhUntypedValue< T > >.SplitCentersAlongGreatestAxis(values, GetDivisionAxis,
				(in BvhUntypedValue< T > value, Int32 axis) => value.CenterAt(axis));
		}

		private static BvhNode< T >? FindFirstParentIncludingBoundingBox(BvhNode< T > node, in UntypedBoundingBox newBoundingBox)
		{
			var current = node.Parent;
			while (current != null && !current.BoundingBox.IsInside(newBoundingBox))
			{
				current = current.Parent;
			}

			return current;
		}

		private static void InvalidateBoundingBoxesToRoot(BvhNode< T >? changedNode)
		{
			var current = changedNode;
			while (current != null && current.InvalidateBoundingBox())
			{
				current = current.Parent;
			}
		}

		private static BvhNode< T > FindNodeToMergeWith(BvhNode< T > root, in UntypedBoundingBox boundingBox)
		{
			if (root.IsLeaf)
			{
				return root;
			}

			using var _ = PriorityQueuePool< (BvhNode< T >?, double) >.Instance.GetHandler(out var queue);
			var minNode = root;
			double minSizeIncrease = Double.MaxValue;
			// The new box's own volume is the least any merge can cost. It is added to each lower
			// bound when pruning branches.
			var shiftForBox = boundingBox.Volume();
			queue.Enqueue((root, 0), ToPriority(0));
			while (queue.Count > 0)
			{
				var (temp, parentToTempTotalIncrease) = queue.Dequeue();
				// Once even this bound exceeds the best cost found, the search stops.
				if (parentToTempTotalIncrease + shiftForBox > minSizeIncrease)
				{
					break;
				}

				// The volume of this node's box joined with the new box.
				var parentToBoxTotalIncrease = temp.BoundingBox.Add(boundingBox).Volume();
				var tempBoundingBoxVolume    = temp.BoundingBox.Volume();
				var sizeIncrease             = parentToTempTotalIncrease + parentToBoxTotalIncrease;
				if (sizeIncrease < minSizeIncrease)
				{
					minSizeIncrease = sizeIncrease;
					minNode         = temp;
				}

				// The growth this node would add to its ancestors' cost if the new box went below
				// it. This value is passed down to the children.
				var tempToBoxIncrease = sizeIncrease - tempBoundingBoxVolume;
				// Children are queued only while their lower bound can still beat the best cost.
				if (!temp.IsLeaf && tempToBoxIncrease + shiftForBox < minSizeIncrease)
				{
					queue.Enqueue((temp.FirstChild, tempToBoxIncrease), ToPriority(tempToBoxIncrease));
					queue.Enqueue((temp.SecondChild, tempToBoxIncrease), ToPriority(tempToBoxIncrease));
				}
			}

			return minNode;
		}

		private static double ToPriority(double volume)
		{
			// The small addend keeps a zero volume from dividing by zero. For example, 0 gives a
			// priority of 100000 and 1 gives about 0.99999.
			return 1 / (volume + 0.00001D);
		}
	}
}
