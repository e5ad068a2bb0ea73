/*
 * Region combination modes; explicit values run from 1 to 5, none is 0.
 */
namespace Prisarix.Studio.Forms.Docking
{
    public enum CombineFlags
    {
		RGN_AND = 1,
		RGN_OR = 2,
		RGN_XOR = 3,
		RGN_DIFF = 4,
		RGN_COPY = 5
	}
}
