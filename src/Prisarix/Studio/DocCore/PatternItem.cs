/*
 * A base for pattern tree nodes that carry a validity flag and counters. Changing IsPatternValid
 * recolors the node and reports the change to a PatternItem parent. The parent then recomputes its
 * own flag from its children, so invalidity propagates up to the root. Counter lookups search the
 * node's own PatternCounterItem children first, then its ancestors.
 */
using Prisarix.Kit.Localization;
using Prisarix.Platform;
using Prisarix.Platform.Localization;
using Prisarix.Studio.Tree;
using Prisarix.Utils;
using System;
using System.Collections.Generic;

namespace Prisarix.Studio.DocCore
{
	public class PatternItem : ItemComposite
	{
		private Boolean _isPatternValid;

		public PatternItem()
		{
			// The field starts as false, so this assignment gets past the equality guard and
			// applies the normal text color.
			IsPatternValid = true;
		}

		public Boolean IsPatternValid
		{
			get => _isPatternValid;
			set
			{
				// The guard also stops upward propagation as soon as a level's flag does not
				// change.
				if (_isPatternValid == value) { return; }

				_isPatternValid = value;
				if (_isPatternValid) { TextColor = CwSystemColors.ControlTextBrushColor; }
				else { TextColor = CwColors.Red; }

				var parent = Parent as PatternItem;
				parent?.ChildValidChanged(_isPatternValid);
			}
		}

		/// <summary>
		/// An invalid report makes this node invalid at once. A valid report restores validity only
		/// if no PatternItem child is still invalid. Either way, the children's state replaces this
		/// node's own flag.
		/// </summary>
		public void ChildValidChanged(Boolean isValid)
		{
			if (isValid)
			{
				foreach (var item in Children)
				{
					var child = item as PatternItem;
					if (child != null)
					{
						if (child.IsPatternValid == false)
						{
							isValid = child.IsPatternValid;
							break;
						}
					}
				}
			}
			IsPatternValid = isValid;
		}

		/// <summary>
		/// This does nothing here; derived types may override it.
		/// </summary>
		public virtual void DoChecking()
		{
		}

		public override List<ContextMenuCommandItem> GetMenuItems(Boolean onlyImage)
		{
			var lst = new List<ContextMenuCommandItem>();

			var itemAddCounter = new ContextMenuCommandItem("_addCounter", KitLocalizationDictionary.ДобавитьСчетчик.GetLocalizedString())
			{
				Image = Platform.Images.Key,
				ClickDelegate = AddCounterClick
			};
			if (onlyImage) { itemAddCounter.DisplayStyle = ItemDisplayStyle.Image; }
			lst.Add(itemAddCounter);

			return lst;
		}

		private void AddCounterClick(MenuItemClickEventArgs eventArgs)
		{
			var result = new PatternCounterItem();
			Children.Add(result);
		}

		/// <summary>
		/// Each counter's Increment name is compared before its Value name, and the first match
		/// wins. The search then moves to the parent, and null comes back when no PatternItem
		/// ancestor has the name.
		/// </summary>
		public PatternCounterItem.CounterItem.CounterValueItem GetCounter(String counterName)
		{
			var children = GetChildren<PatternCounterItem>();
			foreach (var item in children)
			{
				if (item.Counter.Increment.Name == counterName) { return item.Counter.Increment; }
				if (item.Counter.Value.Name == counterName) { return item.Counter.Value; }
			}
			var patternItem = Parent as PatternItem;
			return patternItem?.GetCounter(counterName);
		}

		/// <summary>
		/// The node's own counters come first, followed by those of each ancestor, nearest first.
		/// </summary>
		public List<PatternCounterItem> GetCounters()
		{
			var lst = GetChildren<PatternCounterItem>();
			if (Parent is PatternItem pattern){ lst.AddRange(pattern.GetCounters()); }
			return lst;
		}
	}
}
