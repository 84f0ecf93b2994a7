using System.Collections.Generic;
using DataModel.DataSpace;

namespace DataModel.Implementation
{
    /// <summary>
    /// The gold and cash packs of the settings.
    /// </summary>
    internal sealed class GoldPacks : IGoldPacks
    {
        private readonly GameSettings _settings;

        internal GoldPacks(GameSettings settings)
        {
            _settings = settings;
        }

        public IEnumerable<GoldPack> Items
        {
            get { return _settings.GoldPacks; }
        }
    }
}
