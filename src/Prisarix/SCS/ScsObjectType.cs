namespace Prisarix.SCS
{
    /// <summary>
    /// UGO type ids of SCS objects, for the UgoType attribute (which takes the id as an int).
    /// RoomContour is 2038, the id the room contour is stored under.
    /// </summary>
    public static class ScsObjectType
    {
        public const int RoomContour = 2038;
    }
}
