/*
 * Two jig modes: none, or a custom jigger.
 */
namespace Prisarix.CAE.Module;

public enum JigMode
{
	None,
	CustomJigger
}
