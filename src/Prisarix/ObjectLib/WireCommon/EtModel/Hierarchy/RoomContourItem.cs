/*
 * Tree node for a room that lists its slave items. A null room gives the node for items outside
 * any room; it has no menu commands and its Build does nothing. For a real room, Build sets the
 * text and subscribes to the room's change event. On each change, the handler refreshes the text
 * and moves the node under another floor when the room's building or floor differs. Free detaches
 * that subscription.
 */
using JetBrains.Annotations;
using Prisarix.Acad;
using Prisarix.Acad.Localization;
using Prisarix.ObjectLib.WireCommon.Db;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Platform.Localization;
using Prisarix.Studio.Tree;
using System;
using System.Collections.Generic;

namespace Prisarix.ObjectLib.WireCommon.EtModel.Hierarchy
{
	/// <summary>
	/// Комната
	/// </summary>
	public sealed class RoomContourItem : ItemComposite
	{
		#region Fields //instance

		/// <summary>
		/// Holds the delegate created in Init so that Free can remove the same handler.
		/// </summary>
		private EventHandler _objectChanged;

		#endregion

		#region Methods //protected

		/// <inheritdoc />
		protected override IItemCollection<IItem> CreateItemCollection() => new ItemCollection<ContourSlaveItem>(this);

		#endregion

		#region Methods //public

		/// <inheritdoc/>
		public RoomContourItem(
			[CanBeNull] Prisarix.CAE.RoomsAndFloors.IRoomContour room)
		{
			this.RoomContour = room;
			this.IsCategorized = true;
			// Only a node without a room gets this description. For a real room, Build sets it.
			if (this.RoomContour == null)
			{
				this.Description = WireCommonLocalizationDictionary.HeaderWithoutRoom.GetLocalizedString();
			}
		}

		/// <inheritdoc />
		public override List<ContextMenuCommandItem> GetMenuItems(bool isReadOnly)
		{
			List<ContextMenuCommandItem> result = new List<ContextMenuCommandItem>();
			if (this.RoomContour == null)
			{
				return result;
			}
			// The plan command is offered only when the model provides a ShowObjectsOnPlan action.
			if (this.EtModelNet?.ShowObjectsOnPlan != null)
			{
				ContextMenuCommandItem miShowObjectsOnPlan =
					new ContextMenuCommandItem(
						"_showOnPlan",
						CadToolwareLocalizationDictionary.CommandViewNetworkOnThePlan.GetLocalizedString(),
						clickDelegate: _ =>
							{
								this.EtModelNet.ShowObjectsOnPlan(new List<IAcadNode>() { this.RoomContour });
							},
						image: Prisarix.ObjectLib.WireCommon.Db.Images.ShowOnPlan);
				result.Add(miShowObjectsOnPlan);
			}
			return result;
		}

		/// <summary>
		/// Сформировать внутреннюю структуру
		/// </summary>
		public void Build()
		{
			if (this.RoomContour == null)
			{
				return;
			}
			// The localized template receives a line break as argument 0 and the room's title as
			// argument 1.
			this.Description =
				string.Format(
					WireCommonLocalizationDictionary.RoomDescription.GetLocalizedString(),
					Environment.NewLine,
					((IAcadObject)this.RoomContour).TitleName);
			this.Text = ((IAcadObject)this.RoomContour).TitleName;
			// The subscription is made here, so change tracking begins only after Build is called.
			this.Init();
		}

		/// <inheritdoc />
		public override IEnumerable<Enum> Images
		{
			get
			{
				if (this.RoomContour != null)
				{
					// Uses the room's own image. A node without a room has no image.
					return new List<Enum>() { ((IAcadObject)this.RoomContour).Image };
				}
				return new List<Enum>();
			}
		}

		/// <summary>
		/// Очистить теперь не используемых слейвов
		/// </summary>
		public void ClearSlaves()
		{
			// Does nothing when Children is not a ContourSlaveItem collection.
			this.ContourSlaves?.Clear();
		}

		#endregion

		#region Methods //private

		/// <summary>
		/// The delegate is created even when there is no room, so Free can test for it.
		/// </summary>
		private void Init()
		{
			this._objectChanged = new EventHandler(this.OnRoomChanged);
			if (this.RoomContour != null)
			{
				((IAcadObject)this.RoomContour).ObjectChanged += this._objectChanged;
			}
		}

		private void OnRoomChanged(object sender, EventArgs e)
		{
			if (this.RoomContour == null)
			{
				return;
			}
			this.Text = ((IAcadObject)this.RoomContour).TitleName;
			if (this.ContourTreeBuilder != null)
			{
				// A building change is checked first and returns, so it does not also run the
				// floor check. The node is removed from its old parent and attached to the floor
				// item for the new building and floor.
				if (this.Building != null && this.Building.BuildingIndex != this.RoomContour.BuildingIndex)
				{
					this.Parent?.Children.Remove(this);
					FloorItem floor = this.ContourTreeBuilder.GetFloorItem(this.RoomContour.BuildingIndex, this.RoomContour.RoomFloor);
					((ItemComposite)this).Parent = floor;
					return;
				}
				// Within the same building, only a different floor index causes a re-parent.
				if (this.Building != null && this.Floor != null && this.RoomContour.RoomFloor != this.Floor.FloorIndex)
				{
					FloorItem floor = this.ContourTreeBuilder.GetFloorItem(this.Building, this.RoomContour.RoomFloor);
					((ItemComposite)this).Parent = floor;
				}
			}
		}

		#endregion

		/// <summary>
		/// Освобождение ресурсов
		/// </summary>
		public void Free()
		{
			// Must be called before the node is discarded, or the room keeps a reference to this
			// handler.
			if (this._objectChanged != null && this.RoomContour != null)
			{
				((IAcadObject)this.RoomContour).ObjectChanged -= this._objectChanged;
			}
		}

		#region Properties //public

		/// <summary>
		/// Комната
		/// </summary>
		[CanBeNull]
		public Prisarix.CAE.RoomsAndFloors.IRoomContour RoomContour { get; }

		/// <summary>
		/// Слейвы
		/// </summary>
		public ItemCollection<ContourSlaveItem> ContourSlaves => this.Children as ItemCollection<ContourSlaveItem>;

		/// <summary>
		/// Узел связи.
		/// </summary>
		public EtModelNet EtModelNet { get; set; }

		/// <summary>
		/// Объект, построивший дерево.
		/// </summary>
		public ContourTreeBuilder? ContourTreeBuilder { get; set; }

		/// <summary>
		/// Этаж
		/// </summary>
		public FloorItem? Floor => this.Parent as FloorItem;

		/// <summary>
		/// Здание
		/// </summary>
		public BuildingItem? Building => this.Floor?.Building;

		#endregion
	}
}
