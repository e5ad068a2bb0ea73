/*
 * Gives each distinct Image object one index in the wrapped ImageList, adding it on first request
 * and returning the stored index afterwards.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Prisarix.Studio.Forms;

/// <summary>
/// Impliments cache for ImageList class
/// </summary>
internal class ImageListCache
{
	public ImageListCache(ImageList imageList)
	{
		ImageList = imageList;
	}
	public ImageList ImageList { get; }
	public int Add(Image image)
	{
		if (_dictionary.TryGetValue(image, out var index))
		{
			return index;
		}
		
		// The count before adding is the slot the new image will take.
		index = ImageList.Images.Count;
		
		_dictionary.Add(image, index);
		ImageList.Images.Add(image);
		return index;
	}
	private readonly Dictionary<Image, int> _dictionary = new Dictionary<Image, int>();
}
