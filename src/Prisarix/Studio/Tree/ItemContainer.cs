using System;
using System.Collections.Generic;
using Prisarix.Utils;

namespace Prisarix.Studio.Tree
{
	/// <summary>
	/// Элемент дерева, показывающий объект-владелец: текст, изображение и цвет текста узла берутся
	/// у владельца, дочерние узлы - его содержимое.
	/// </summary>
	[Serializable]
	public class ItemContainer : ItemComposite
	{
		private IItemContainerOwner _containerOwner;

		public ItemContainer()
		{}

		/// <param name="containerOwner">Объект, который показывает узел</param>
		public ItemContainer(IItemContainerOwner containerOwner)
		{
			_containerOwner = containerOwner;
		}

		/// <summary>
		/// Объект, который показывает узел; null - узел показывает свои собственные текст и
		/// изображения.
		/// </summary>
		public IItemContainerOwner ContainerOwner
		{
			get => _containerOwner;
			protected set
			{
				if (ReferenceEquals(_containerOwner, value))
				{
					return;
				}

				_containerOwner = value;
				OnTextChanged();
				OnImagesChanged();
				OnTextColorChanged();
			}
		}

		/// <summary>
		/// Текст узла - текст владельца в дереве; изменение текста узла переименовывает владельца.
		/// </summary>
		public override string Text
		{
			get => _containerOwner != null ? _containerOwner.TreeText : base.Text;
			set
			{
				if (_containerOwner == null)
				{
					base.Text = value;
					return;
				}

				if (_containerOwner.TreeText == value)
				{
					return;
				}

				_containerOwner.TreeText = value;
				OnTextChanged();
			}
		}

		/// <summary>
		/// Изображение владельца; владелец без изображения даёт пустой список.
		/// </summary>
		public override IEnumerable<Enum> Images
		{
			get
			{
				if (_containerOwner == null)
				{
					return base.Images;
				}

				var image = _containerOwner.Image;
				return image == null ? new List<Enum>() : new List<Enum> { image };
			}
		}

		/// <summary>
		/// Цвет текста владельца; если владелец цвета не задаёт, цвет узла.
		/// </summary>
		public override CwColor TextColor
		{
			get
			{
				if (_containerOwner == null || _containerOwner.TextColor == CwColor.None)
				{
					return base.TextColor;
				}

				return _containerOwner.TextColor;
			}
			set => base.TextColor = value;
		}

		/// <summary>
		/// Изображение владельца в сетке свойств изменилось: узел перерисовывает свои изображения.
		/// </summary>
		protected virtual void OnPropertyGridImageChanged()
		{
			OnImagesChanged();
		}

		public override string ToString()
		{
			return Text ?? base.ToString();
		}
	}
}
