/*
 * Holds a prize amount and finishing place for one map, with the prize kept as an obscured int.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using DataModel.DataSpace;

namespace DataModel
{
    public class MapPrize
    {
        public MapId MapId;

        public ObscuredInt Prize;
        
        public int Place;
    }
}
