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
            throw new NotImplementedException();
        }
    }
}
