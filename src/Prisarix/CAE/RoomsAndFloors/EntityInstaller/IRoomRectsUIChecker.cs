/*
 * Checks the rectangles of a collection of room contours through one void call.
 */
using System.Collections.Generic;

namespace Prisarix.CAE.RoomsAndFloors.EntityInstaller
{
	public interface IRoomRectsUIChecker
	{
		void CheckRects(ICollection<IRoomContour> rooms);
	}
}
