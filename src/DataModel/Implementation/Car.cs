/*
 * Represents one owned car on top of its CarSpecification and CarClass: the selected color, vinyl,
 * disks and neon, plus per-item purchase flags. Each Set call builds a tune and hands it to the
 * IOwner. Only when the owner returns true does the car write the new id into the specification,
 * raise CarChangedEvent and rebuild that category's info array. The constructor calls Refresh, so
 * all four info arrays exist once a car exists. The nested Enumerator walks a list of cars by
 * index for the owning collection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DataModel.DataSpace;
using DataModel.Purchases;

namespace DataModel.Implementation
{
    internal sealed class Car : ICar
    {
        /// <summary>
        /// Callback the car uses to apply a tune; a false return leaves the car's specification
        /// untouched and raises no event.
        /// </summary>
        internal interface IOwner
        {
            bool Set(ColorTune tune);
            bool Set(VinylTune tune);
            bool Set(DisksTune tune);
            bool Set(NeonTune tune);
        }

        /// <summary>
        /// Index-based enumerator that keeps the list reference it was given, so if the owner later
        /// swaps in a new list, an enumeration already in progress sees only the cars present when
        /// it started.
        /// </summary>
        internal sealed class Enumerator : IEnumerator<ICar>
        {
            private IList<Car> _collection;
            /// <summary>
            /// -1 means before the first item; Current is valid only after MoveNext has returned
            /// true, otherwise the indexer throws.
            /// </summary>
            private int _position = -1;

            internal Enumerator(IList<Car> collection)
            {
                _collection = collection;
            }

            object global::System.Collections.IEnumerator.Current
            {
                get { return Current; }
            }

            /// <summary>
            /// Past the end the position keeps increasing: for a list of 2, successive calls return
            /// true, true, false, false.
            /// </summary>
            public bool MoveNext()
            {
                _position++;
                return (_position < _collection.Count);
            }

            public void Reset()
            {
                _position = -1;
            }

            public ICar Current
            {
                get { return _collection[_position]; }
            }

            /// <summary>
            /// Drops the list reference, so the enumerator can't be used after disposal.
            /// </summary>
            public void Dispose()
            {
                _collection = null;
            }
        }

        /// <summary>
        /// Raised with this car after a tune is accepted and the id written, but before that
        /// category's info array is rebuilt.
        /// </summary>
        public event Action<ICar> CarChangedEvent;

        private readonly CarSpecification _specification;
        private readonly CarClass _carClass;
        /// <summary>
        /// Receives every tune request; the collection that creates the car passes itself here.
        /// </summary>
        private readonly IOwner _owner;

        internal Car(IOwner owner, CarSpecification specification, CarClass carClass)
        {
            _owner = owner;
            _specification = specification;
            _carClass = carClass;

            Refresh();
        }

        public CarId CarId
        {
            get { return _specification.CarId; }
        }

        public CarClass Class
        {
            get { return _carClass; }
        }

        public ColorId ColorId
        {
            get { return _specification.ColorId; }
        }

        public VinylId VinylId
        {
            get { return _specification.VinylId; }
        }

        public DisksId DisksId
        {
            get { return _specification.DisksId; }
        }

        public NeonId NeonId
        {
            get { return _specification.NeonId; }
        }

        /// <summary>
        /// One entry per available item with a Purchased flag; each Refresh method replaces the
        /// whole array rather than editing it in place.
        /// </summary>
        public ColorInfo[] ColorsInfo { get; private set; }
        public VinylInfo[] VinylsInfo { get; private set; }
        public DisksInfo[] DisksInfo { get; private set; }
        public NeonInfo[] NeonsInfo { get; private set; }

        /// <summary>
        /// Filters the cached ColorsInfo on the flag: with color A purchased and B not, true gives
        /// [A] and false gives [B]. It reflects purchases as of the last refresh.
        /// </summary>
        public ColorId[] GetColors(bool purchased)
        {
            return (from info in ColorsInfo
                    where (info.Purchased == purchased)
                    select info.ColorId).ToArray();
        }

        public VinylId[] GetVinyls(bool purchased)
        {
            return (from info in VinylsInfo
                    where (info.Purchased == purchased)
                    select info.VinylId).ToArray();
        }

        public DisksId[] GetDisks(bool purchased)
        {
            return (from info in DisksInfo
                    where (info.Purchased == purchased)
                    select info.DisksId).ToArray();
        }

        public NeonId[] GetNeons(bool purchased)
        {
            return (from info in NeonsInfo
                    where (info.Purchased == purchased)
                    select info.NeonId).ToArray();
        }

        /// <summary>
        /// Unlike GetColors, this reads the specification's purchased set directly, so it sees
        /// changes made since the last refresh.
        /// </summary>
        public bool IsPurchased(ColorId colorId)
        {
            return _specification.PurchasedColors.Contains(colorId);
        }

        public bool IsPurchased(VinylId vinylsId)
        {
            return _specification.PurchasedVinyls.Contains(vinylsId);
        }

        public bool IsPurchased(DisksId disksId)
        {
            return _specification.PurchasedDisks.Contains(disksId);
        }

        public bool IsPurchased(NeonId neonId)
        {
            return _specification.PurchasedNeons.Contains(neonId);
        }

        /// <summary>
        /// Copies the delegate to a local first, so a handler removed between the null check and
        /// the call can't cause a null invocation.
        /// </summary>
        private void RaiseCarChengedEvent()
        {
            Action<ICar> carChanged = CarChangedEvent;
            if (carChanged != null)
                carChanged(this);
        }

        /// <summary>
        /// The owner decides and persists first, and the local specification changes only on
        /// success, so the car and the stored data stay in step; the owner's answer is returned
        /// unchanged.
        /// </summary>
        public bool SetColor(ColorId colorId)
        {
            var tune = new ColorTune(_specification.CarId, colorId);
            bool success = _owner.Set(tune);

            if (success)
            {
                _specification.ColorId = colorId;
                RaiseCarChengedEvent();
                RefreshColorsInfo();
            }
            return success;
        }

        public bool SetVinyl(VinylId vinylId)
        {
            var tune = new VinylTune(_specification.CarId, vinylId);
            bool success = _owner.Set(tune);

            if (success)
            {
                _specification.VinylId = vinylId;
                RaiseCarChengedEvent();
                RefreshVinylsInfo();
            }
            return success;
        }

        public bool SetDisks(DisksId disksId)
        {
            var tune = new DisksTune(_specification.CarId, disksId);
            bool success = _owner.Set(tune);

            if (success)
            {
                _specification.DisksId = disksId;
                RaiseCarChengedEvent();
                RefreshDisksInfo();
            }
            return success;
        }

        public bool SetNeon(NeonId neonId)
        {
            var tune = new NeonTune(_specification.CarId, neonId);
            bool success = _owner.Set(tune);

            if (success)
            {
                _specification.NeonId = neonId;
                RaiseCarChengedEvent();
                RefreshNeonsInfo();
            }
            return success;
        }

        public float GetAf()
        {
            return _carClass.IncomeFactor;
        }

        /// <summary>
        /// Rebuilds all four info arrays from the current specification; call it after the
        /// purchased sets change outside the Set methods.
        /// </summary>
        public void Refresh()
        {
            RefreshColorsInfo();
            RefreshVinylsInfo();
            RefreshDisksInfo();
            RefreshNeonsInfo();
        }

        private void RefreshColorsInfo()
        {
            // Colors come per car from CarColors, while vinyls, disks and neons below list every
            // value of their enum.
            ColorId[] colors = CarColors.GetColors(_specification.CarId);

            ColorsInfo = (from colorId in colors
                          select new ColorInfo
                                     {
                                         ColorId = colorId,
                                         Purchased = _specification.PurchasedColors.Contains(colorId)
                                     }).ToArray();
        }

        private void RefreshVinylsInfo()
        {
            // GetValues yields one element per enum name, so Distinct collapses names that share
            // one numeric value into a single entry.
            VinylsInfo = (from vinylId in Enum.GetValues(typeof(VinylId)).Cast<VinylId>().Distinct()
                          select new VinylInfo
                          {
                              VinylId = vinylId,
                              Purchased = _specification.PurchasedVinyls.Contains(vinylId)
                          }).ToArray();
        }

        private void RefreshDisksInfo()
        {
            DisksInfo = (from disksId in Enum.GetValues(typeof(DisksId)).Cast<DisksId>().Distinct()
                         select new DisksInfo
                         {
                             DisksId = disksId,
                             Purchased = _specification.PurchasedDisks.Contains(disksId)
                         }).ToArray();
        }

        private void RefreshNeonsInfo()
        {
            NeonsInfo = (from neonId in Enum.GetValues(typeof(NeonId)).Cast<NeonId>()
                         select new NeonInfo
                         {
                             NeonId = neonId,
                             Purchased = _specification.PurchasedNeons.Contains(neonId)
                         }).ToArray();
        }
    }
}
