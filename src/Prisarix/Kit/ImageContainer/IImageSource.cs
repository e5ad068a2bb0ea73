/*
 * Exposes an image as an untyped object that callers must cast themselves.
 */
namespace Prisarix.Kit.ImageContainer;

public interface IImageSource
{
	object Source
	{
		get;
	}

}
