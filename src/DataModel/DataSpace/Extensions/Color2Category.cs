using System;
using System.Collections.Generic;

namespace DataModel.DataSpace.Extensions
{
    /// <summary>
    /// The price category of every colour (GameSettingsExtension.GetPrice(ColorId)).
    /// </summary>
    public static class Color2Category
    {
        public static readonly Dictionary<ColorId, ColorCategory> _dictionary;

        static Color2Category()
        {
            // Every colour is in the one category there is.
            _dictionary = new Dictionary<ColorId, ColorCategory>();
            foreach (ColorId colorId in Enum.GetValues(typeof(ColorId)))
                _dictionary[colorId] = ColorCategory.Default;
        }
    }
}
