using System.Collections.Generic;
using DataModel.DataSpace;

namespace DataModel
{
    /// <summary>
    /// The gold and cash packs on sale.
    /// </summary>
    public interface IGoldPacks
    {
        IEnumerable<GoldPack> Items { get; }
    }
}
