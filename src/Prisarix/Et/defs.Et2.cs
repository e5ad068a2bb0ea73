/*
 * Three room view choices, with implicit values 0, 1 and 2.
 */
namespace Prisarix.Et;

public enum RoomViewEnum
{
   Room,
   Device,
   Buildings
}
