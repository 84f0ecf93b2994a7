using DataModel.DataSpace;

namespace DataModel
{
    /// <summary>
    /// One neon of a car and whether it is owned.
    /// </summary>
    public struct NeonInfo
    {
        public NeonId NeonId;

        public bool Purchased;
    }
}
