using System;
using System.Collections.Generic;

namespace Prisarix.Studio.Tree
{
	/// <summary>
	/// Элемент дерева с дочерними элементами, отображаемый одним изображением.
	/// </summary>
	[Serializable]
	public class ItemCompositeSingleImage : ItemComposite, IItemCompositeSingleImage
	{
		private Enum _image;

		public ItemCompositeSingleImage()
		{}

		/// <param name="image">Изображение узла; null - без изображения</param>
		public ItemCompositeSingleImage(Enum image)
		{
			_image = image;
		}

		/// <summary>
		/// Изображение узла.
		/// </summary>
		public Enum Image
		{
			get { return _image; }
			set
			{
				_image = value;
				OnImagesChanged();
			}
		}

		/// <summary>
		/// The single image, or no images when it is null.
		/// </summary>
		public override IEnumerable<Enum> Images => _image == null ? new List<Enum>() : new List<Enum> { _image };
	}
}
