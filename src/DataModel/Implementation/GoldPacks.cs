using System;
using System.Collections.Generic;
using DataModel.DataSpace;

namespace DataModel.Implementation
{
    /// <summary>
    /// The gold and cash packs of the settings.
    /// </summary>
    internal sealed class GoldPacks : IGoldPacks
    {
        public IEnumerable<GoldPack> Items
        {
            get { throw new NotImplementedException(); }
        }
    }
}
