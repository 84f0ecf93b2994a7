using DataModel.DataSpace;

namespace DataModel
{
    /// <summary>
    /// One vinyl of a car and whether it is owned.
    /// </summary>
    public struct VinylInfo
    {
        public VinylId VinylId;

        public bool Purchased;
    }
}
