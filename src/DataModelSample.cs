/*
 * Builds a Unity immediate-mode GUI that drives a game data model: currencies, fuel can, gold
 * packs, missions, garage, garage skins, car shop, car tuning and races. The MonoBehaviour keeps
 * one IEnumerator in _state, and each OnGUI call draws a fixed header and then advances that
 * enumerator one step, so whichever dialog it holds draws its controls for that call. Root draws
 * the main menu; its buttons replace _state with a nested dialog's enumerator, and each dialog
 * hands control back by assigning _sample._state and ending with yield break. Start must run
 * before OnGUI does anything, because it fetches the model and opens the race dialog.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using System.Collections;
using System.Globalization;
using DataModel;
using DataModel.DataSpace;



public class DataModelSample : MonoBehaviour 
{
	/// <summary>
	/// The enumerator stepped once per OnGUI call. A replacement assigned during a step takes
	/// effect on the next call, because the current step finishes drawing first.
	/// </summary>
	IEnumerator _state;

	IDataModel _dataModel;
	/// <summary>
	/// Cached upgrade cost for the fuel can. It is kept current by the TankageChangedEvent handler
	/// set up in Start, so OnGUI does not query the cost on every call.
	/// </summary>
	int _tankageUpgradePrice;
	

	/// <summary>
	/// When no model is available, the method returns before _state is set; OnGUI then returns
	/// early as well, so nothing is drawn.
	/// </summary>
	public void Start()
    {
        _dataModel = DataOwnerSample.DataModel;
        if(_dataModel == null)
            return;

		// The first screen is the race dialog rather than Root; Root is reached only once a dialog
		// hands control back.
		_state = new RaceDialog(this).Run();

		// The handler ignores the value it receives and asks the fuel can for its current upgrade
		// cost.
		Action<CodeStage.AntiCheat.ObscuredTypes.ObscuredInt> setTankageUpgradePrice = fuel => _tankageUpgradePrice = _dataModel.FuelCan.GetUpgradeCost();
		_dataModel.FuelCan.TankageChangedEvent += setTankageUpgradePrice;
		// Calling the handler once here seeds the cached price, because the event fires only on
		// later tankage changes.
		setTankageUpgradePrice(_dataModel.FuelCan.Tankage);
	}

    /// <summary>
    /// Unity may call OnGUI several times per frame (layout, repaint and input events), and each
    /// call advances _state by exactly one step.
    /// </summary>
    public void OnGUI()
    {
        if(_dataModel == null)
            return;

		GUI.TextArea(new Rect(5, 5, 80, 24), "Gold: " + _dataModel.Account.Gold);
		GUI.TextArea(new Rect(5, 32, 80, 24), "Cash: " + _dataModel.Account.Cash);

        var fuelMessage = string.Format("Fuel: {0}/{1}", _dataModel.FuelCan.Fuel, _dataModel.FuelCan.Tankage);
		GUI.TextArea(new Rect(5, 60, 80, 40), fuelMessage);

		GUI.TextArea(new Rect(5, 110, 80, 24), "Level: " + _dataModel.Account.Level);

		// The result of MoveNext is ignored. Dialogs that finish assign a new _state before yield
		// break, so the next call steps the new enumerator.
		_state.MoveNext();
	}

	/// <summary>
	/// Endless menu loop: each step draws every main-menu section once and then yields, keeping the
	/// enumerator alive for the next OnGUI call.
	/// </summary>
	IEnumerator Root()
    {
		while(true)
        {
			ShowGoldInfo();
			ShowFuelInfo();
			ShowLevelInfo();
			ShowGarageInfo();
			ShowCarsShop();
			ShowRace();
			yield return null;
		}
	}

    /// <summary>
    /// Draws one button per gold pack in a single row. Each button is 60 wide with a 5-pixel gap,
    /// so they start at x = 90, 155, 220 and so on. A click opens the purchase dialog for that
    /// pack.
    /// </summary>
    void ShowGoldInfo()
    {
        var packs = _dataModel.GoldPacks.Items;
        var buttonRect = new Rect(90, 5, 60, 24);
        foreach (var pack in packs)
        {
            var buttonText = "+" + pack.Value;
            if(GUI.Button(buttonRect, buttonText))
            {
                const string receipt = "";
                _state = new GoldPackPurchaseDialog(this, pack, receipt).Run();
            }
            buttonRect.x += buttonRect.width + 5;
        }
    }

    void ShowFuelInfo()
    {
        var fuelCan = _dataModel.FuelCan;

        // Target capacity is the current tankage plus the upgrade step; for example, a tankage of
        // 5 with an upgrade step of 2 shows "Upgrade to 7/7".
        var tankageUpgrade = fuelCan.Tankage + fuelCan.TankageUpgrade;
        var message = string.Format("Upgrade to {0}/{0}\n{1} gold(s)", tankageUpgrade, _tankageUpgradePrice);
        // When gold is below the cached price, the same message is drawn as a non-clickable text
        // field in place of the button.
        if(_dataModel.Account.Gold < _tankageUpgradePrice)
            GUI.TextField(new Rect(90, 60, 120, 40), message);
        else  if(GUI.Button(new Rect(90, 60, 120, 40), message))
            fuelCan.Upgrade();

        // The refill button appears only while the can is not full.
        if(fuelCan.Fuel != fuelCan.Tankage)
        {
            // The respawn time is truncated to whole seconds before formatting; for example, 83.7
            // s becomes 83 s and prints as 00:01:23.
            var timespan = TimeSpan.FromSeconds((int)fuelCan.Respawn.TotalSeconds);
            var refillMessage = string.Format("Refill: {0} gold(s)\nrespawn: {1}", fuelCan.RefillCost, timespan);
            if(GUI.Button(new Rect(220, 60, 120, 40), refillMessage))
                fuelCan.Refill();
        }

        // "use up" starts a Map1 standard race with the current car and stops it at once.
        // StartRace leaves race null when no race was created, which is checked before Stop is
        // called, and Stop's outputs are discarded.
        if(fuelCan.Fuel > 0 && GUI.Button(new Rect(350, 60, 60, 24), "use up"))
        {
            IRace race;
            _dataModel.RaceManager.StartRace(MapId.Map1, RaceMode.Standart, _dataModel.Garage.CurrentCar, out race);
            if(race != null)
            {
                bool wasFinished;
                RaceResult result;
                race.Stop(out wasFinished, out result);
            }
        }
    }

    void ShowLevelInfo()
    {
        if (GUI.Button(new Rect(90, 110, 120, 24), "Missions..."))
        {
            _state = new MissionsDialog(this).Run();
        }
    }

    void ShowGarageInfo()
    {
        if (GUI.Button(new Rect(90, 145, 120, 24), "Garage..."))
        {
            _state = new GarageDialog(this).Run();
        }
        if (GUI.Button(new Rect(220, 145, 120, 24), "Garage skin..."))
        {
            _state = new GarageSkinDialog(this).Run();
        }
    }

    void ShowCarsShop()
    {
        if (GUI.Button(new Rect(90, 175, 120, 24), "Cars shop..."))
        {
            _state = new CarsShopDialog(this).Run();
        }
    }

    void ShowRace()
    {
        if (GUI.Button(new Rect(90, 205, 120, 24), "Race..."))
        {
            _state = new RaceDialog(this).Run();
        }
    }

    /// <summary>
    /// Formats an optional price component with the invariant culture, so there are no group
    /// separators (1500 becomes "1500"). A missing value prints "none".
    /// </summary>
    static string ToMessage(int? @var)
    {
        return @var.HasValue ? @var.Value.ToString(CultureInfo.InvariantCulture) : "none";
    }



	/// <summary>
	/// Car purchase screen: a column of cars with their prices, a column of colours for the
	/// selected car, the total cost, and gold and cash purchase buttons. A null _selectedCar means
	/// no car is chosen; in that state no colours or purchase buttons are drawn.
	/// </summary>
	sealed class CarsShopDialog 
	{
		readonly DataModelSample _sample;
		readonly IAccount _account;
		readonly ICarShop _carShop;
		CarId? _selectedCar;
		Price _totalPrice = new Price();
		ColorId _colorId;



		internal CarsShopDialog(DataModelSample sample)
        {
			_sample = sample;
			_account = DataOwnerSample.DataModel.Account;
			_carShop = DataOwnerSample.DataModel.CarShop;
			
			// The list starts with every car. After a successful purchase it is reloaded with only
			// non-purchased cars.
			_carsPrices = _carShop.CarsPriceList.GetPrices(PurchaseFilter.All);
			_colorsPrices = new Dictionary<ColorId, Price>();
		}



		/// <summary>
		/// Assigning a car reloads that car's colour prices, preselects the first colour, and
		/// recomputes the total. First throws InvalidOperationException when the car has no colour
		/// prices. Assigning null leaves the colour dictionary unchanged, so callers that deselect
		/// clear it themselves.
		/// </summary>
		CarId? SelectedCar
        {
			get { return _selectedCar; }
			set
            {
				_selectedCar = value;
				if(_selectedCar.HasValue)
                {
					_colorsPrices = _carShop.ColorsPriceList.GetPrices(_selectedCar.Value, PurchaseFilter.All);
					_colorId = _colorsPrices.First(pair => true).Key;
				}
				UpdateTotalPrice();
			}
		}

		/// <summary>
		/// Without a selected car the total resets to a new Price. Otherwise _totalPrice takes the
		/// price that the car price list returns for the selected car.
		/// </summary>
		void UpdateTotalPrice()
        {
			var carId = SelectedCar;
			if(!carId.HasValue)
            {
				_totalPrice = new Price();
				return;
			}

			Price carPrice;
			_carShop.CarsPriceList.GetPrice(carId.Value, out carPrice);

			Price colorPrice;
			_carShop.ColorsPriceList.GetPrice(_colorId, out colorPrice);

			_totalPrice = carPrice;
		}
		


		internal IEnumerator Run()
        {
			return OnGUI();
		}

		/// <summary>
		/// Each step redraws the price line and the car column. The colour column and purchase
		/// buttons are drawn only while a car is selected, and Cancel returns control to Root.
		/// </summary>
		IEnumerator OnGUI()
        {
			while(true)
            {
				var priceMessage = string.Format("Configuration cost:  {0} gold(s),   {1} cash(s)", _totalPrice.Gold, _totalPrice.Cash);
				GUI.TextArea(new Rect(90, 5, 300, 24), priceMessage);

				SelectCar();

				if(SelectedCar.HasValue)
                {
					SelectColor();
					ShowPurchaseButtons(SelectedCar.Value);
				}

				if (GUI.Button(new Rect(Screen.width - 110, 240, 80, 24), "Cancel"))
                {
					_sample._state = _sample.Root();
					yield break;
				}

				yield return null;
			}
		}




        Dictionary<CarId, Price> _carsPrices;
        
        /// <summary>
        /// Cars are laid out in a column 45 pixels apart (y = 32, 77, 122 and so on). The selected
        /// car is drawn as a text field, so only the other cars are clickable. The comparison with
        /// the nullable SelectedCar is false while nothing is selected.
        /// </summary>
        void SelectCar()
        {
			var buttonRect = new Rect(90, 32, 125, 40);
			foreach(var pair in _carsPrices)
            {
				var carId = pair.Key;

				// The car class is looked up again for every car on every OnGUI call.
				var @class = _carShop.GetCarClass(carId);
				var classId = @class.ClassId;

				var price = pair.Value;
				var message = string.Format("{0} ({1})\ngold:{2}, cash:{3}", carId, classId, ToMessage(price.Gold), ToMessage(price.Cash));

				if(carId == SelectedCar)
					GUI.TextField(buttonRect, message);
				else if(GUI.Button(buttonRect, message))
					SelectedCar = carId;
				buttonRect.y += 45;
			}
		}




		Dictionary<ColorId, Price> _colorsPrices;
		/// <summary>
		/// Colours are drawn in a second column at x = 230 with the same 45-pixel spacing. Choosing
		/// a colour recomputes the total.
		/// </summary>
		void SelectColor()
        {
			var rect = new Rect(230, 32, 120, 40);
			foreach(var pair in _colorsPrices)
            {
				var colorId = pair.Key;
				var price = pair.Value;

				var message = string.Format("{0}\ngold:{1}, cash:{2}", colorId, ToMessage(price.Gold), ToMessage(price.Cash));
				if(colorId == _colorId)
					GUI.TextField(rect, message);
				else if(GUI.Button(rect, message))
                {
					_colorId = colorId;
					UpdateTotalPrice();
				}
				rect.y += 45;
			}
		}

		/// <summary>
		/// A currency's button is enabled only when the total has a value in that currency and the
		/// account holds at least that amount; otherwise a "Can't purchase" text area takes its
		/// place.
		/// </summary>
		void ShowPurchaseButtons(CarId carId)
        {
			// Starts at UnknownError so that an OnGUI call with no click never reaches the success
			// branch.
			var purchaseResult = PurchaseResult.UnknownError;
			ICar car;

			var buttonRect = new Rect(Screen.width - 325, 240, 100, 40);
			if(!_totalPrice.Gold.HasValue || _totalPrice.Gold.Value > _account.Gold)
				GUI.TextArea(buttonRect, "Can't purchase\nby Gold");
			else  if(GUI.Button(buttonRect, "Purchase by\nGold"))
            {
				purchaseResult = _carShop.Purchase(carId, _colorId, Currency.Gold, out car);
				Debug.Log("PurchaseResult:" + purchaseResult);
			}

			// The cash button sits 110 pixels to the right of the gold button.
			buttonRect.x += 110;
			if(!_totalPrice.Cash.HasValue || _totalPrice.Cash.Value > _account.Cash)
				GUI.TextArea(buttonRect, "Can't purchase\nby Cash");
			else  if(GUI.Button(buttonRect, "Purchase by\nCash"))
            {
				purchaseResult = _carShop.Purchase(carId, _colorId, Currency.Cash, out car);
				Debug.Log("PurchaseResult:" + purchaseResult);
			}

			// After a success the selection is cleared, only non-purchased cars are listed, and
			// the colour column is emptied.
			if(purchaseResult == PurchaseResult.Success)
            {
				SelectedCar = null;

				_carsPrices = _carShop.CarsPriceList.GetPrices(PurchaseFilter.NonPurchased);
				_colorsPrices = new Dictionary<ColorId, Price>();
			}
		}
	}



	/// <summary>
	/// Lists owned cars, lets the player make one current, and opens tuning for the current car.
	/// Tuning returns to a fresh GarageDialog, and Ok returns to Root.
	/// </summary>
	sealed class GarageDialog 
	{
		readonly DataModelSample _sample;
        readonly IGarage _garage;

        
        internal GarageDialog(DataModelSample sample) 
        {
            _sample = sample;
            _garage = DataOwnerSample.DataModel.Garage;
        }

		internal IEnumerator Run()
        {
			return OnGUI();
		}

		IEnumerator OnGUI()
        {
			while(true)
            {
				var currentCar = _garage.CurrentCar;
				// Tune is offered only when a current car exists, because TuneCarDialog reads
				// CurrentCar when it is constructed.
				if(currentCar != null)
                {
					GUI.TextField(new Rect(90, 5, 220, 24), "Current car: " + currentCar.CarId);
					if(GUI.Button(new Rect(320, 5, 80, 24), "Tune..."))
                    {
						_sample._state = new TuneCarDialog(_sample).Run();
						yield break;
					}
                }

				ShowCars();

				if(GUI.Button(new Rect(Screen.width - 110, 220, 80, 24), "Ok"))
                {
					_sample._state = _sample.Root();
					yield break;
				}

				yield return null;
			}
		}

		void ShowCars()
        {
			var message = "Purchased cars:(Color, Vinyl, Disks, Neon, Spolier)";
            if(_garage.Cars.Count == 0)
                message += "...none";
            
            GUI.Label(new Rect(90, 40, 300, 24), message);

			var buttonRect = new Rect(90, 60, 310, 40);
            foreach(var car in _garage.Cars)
            {
				message = string.Format("{0} ({1})\n( {2}, {3}, {4}, {5})", car.CarId, car.Class.ClassId, car.ColorId, car.VinylId, car.DisksId, car.NeonId);
				// ICar is an interface type, so == compares references. The current car is drawn
				// as a text area, and any other car is a button that makes it current.
				if(car == _garage.CurrentCar)
					GUI.TextArea(buttonRect, message);
				else if(GUI.Button(buttonRect, message))
					_garage.CurrentCar = car;
					
				// Rows are 40 high with a 5-pixel gap, at y = 60, 105, 150 and so on.
				buttonRect.y += buttonRect.height + 5;
			}
		}
	}



	/// <summary>
	/// Shows the active garage skin, lets the player switch between skins returned by
	/// GetSkins(true), and offers purchase buttons for skins the price list reports as
	/// non-purchased. Ok returns to Root.
	/// </summary>
	sealed class GarageSkinDialog
	{
		readonly DataModelSample _sample;
        readonly IGarage _garage;
        
        
        internal GarageSkinDialog(DataModelSample sample) 
        {
            _sample = sample;
            _garage = DataOwnerSample.DataModel.Garage;
        }
    
        internal IEnumerator Run()
        {
			return OnGUI();
		}

		IEnumerator OnGUI()
        {
			while(true)
            {
				GUI.TextField(new Rect(90, 5, 310, 24), "Current garage skin: " + _garage.Skin.Current);

				ShowPurchasedSkins();
				PurchaseSkins();

				if(GUI.Button(new Rect(Screen.width - 110, 180, 80, 24), "Ok"))
                {
					_sample._state = _sample.Root();
					yield break;
				}

				yield return null;
			}
		}

		/// <summary>
		/// Draws a row of skins 80 pixels apart. The current skin is a text field; clicking any
		/// other skin makes it current.
		/// </summary>
		void ShowPurchasedSkins()
        {
			var buttonRect = new Rect(90, 32, 70, 24);
			foreach(var skinId in _garage.Skin.GetSkins(true))
            {
                if(skinId == _garage.Skin.Current)
					GUI.TextField(buttonRect, skinId.ToString());
				else if(GUI.Button(buttonRect, skinId.ToString()))
                    _garage.Skin.Current = skinId;

				buttonRect.x += buttonRect.width + 10;
			}
		}

		/// <summary>
		/// The price list is queried again on every call, so the buttons reflect its state at the
		/// moment of drawing. The value returned by PurchaseSkin is not used.
		/// </summary>
		void PurchaseSkins()
        {
			var buttonRect = new Rect(90, 60, 120, 60);
            var prices = _garage.Skin.PriceList.GetPrices(PurchaseFilter.NonPurchased);
            foreach(var pair in prices)
            {
				var message = string.Format("Purchase\nskin: {0} \n price: {1} gold(s)", pair.Key, ToMessage(pair.Value.Gold));
				if(GUI.Button(buttonRect, message))
                    _garage.Skin.PurchaseSkin(pair.Key);

				buttonRect.x += buttonRect.width + 10;
			}
		}
	}



	/// <summary>
	/// Shows a gold pack offer with a single button. While _completed is false the button reads
	/// Cancel; once Callback sets _completed it reads Ok. Either button returns control to Root.
	/// </summary>
	public sealed class GoldPackPurchaseDialog
	{
		readonly DataModelSample _sample;
		readonly GoldPack _pack;
		readonly string _receipt;
		bool _completed;
		string _text;



		public GoldPackPurchaseDialog(DataModelSample sample, GoldPack pack, string receipt)
        {
			_sample = sample;
			_pack = pack;
			_receipt = receipt;
			// The message is built once here; Callback appends the outcome to it later.
			_text = string.Format("Purchase gold pack..\n  gold:{0}\n  real cost:{1}", _pack.Value, 0);
		}

		public IEnumerator Run()
        {
			return (OnGUI());
		}

		IEnumerator OnGUI()
        {
			while(true)
            {
				var buttonRect = new Rect(Screen.width - 110, 120, 80, 24);
				
				GUI.TextArea(new Rect(90, 5, 300, 100), _text);
				if(_completed)
                {
					if(GUI.Button(buttonRect, "Ok"))
                    {
						_sample._state = _sample.Root();
						yield break;
					}
				}
                else
                {
					if(GUI.Button(buttonRect, "Cancel"))
					{
						_completed = true;
						_sample._state = _sample.Root();
						yield break;
					}
				}

				yield return null;
			}
		}

		/// <summary>
		/// Marks the dialog complete, which turns the button into Ok, and appends a success or
		/// failure line to the displayed text based on result.Succeed.
		/// </summary>
		void Callback(Result<int> result)
        {
			_completed = true;
			if(result.Succeed)
				_text += "purchase succeed";
			else
				_text += "purchase failed";
		}
	}



	/// <summary>
	/// Lists missions in a row, each with its text, its progress and rewards while active, and a
	/// purchase button labelled with the shared mission cost. A header shows how many missions are
	/// no longer active.
	/// </summary>
	public sealed class MissionsDialog
	{
		readonly DataModelSample _sample;
		readonly IDataModel _dataModel;
		string _progress;
		string _missionCost;

		


		public MissionsDialog(DataModelSample sample)
        {
			_sample = sample;
			_dataModel = DataOwnerSample.DataModel;
			// The mission cost is formatted once at construction and reused as the label of every
			// purchase button.
			_missionCost = string.Format("Cost: {0} gold(s)", _dataModel.MissionSet.MissionCost);
		}

		/// <summary>
		/// Run is not an iterator, so the subscription and the first progress update happen as soon
		/// as Run is called, before the enumerator is stepped.
		/// </summary>
		public IEnumerator Run()
        {
			_dataModel.MissionSet.ChangedEvent += OnSetChanged;
			OnSetChanged(_dataModel.MissionSet);
			return (OnGUI());
		}

		IEnumerator OnGUI()
        {
			while(true)
            {
				GUI.TextArea(new Rect(90, 5, 310, 24), _progress);

				// Mission columns are 100 wide and start 105 pixels apart, at x = 90, 195, 300 and
				// so on.
				var buttonRect = new Rect(90, 32, 100, 105);
				foreach(var mission in _dataModel.MissionSet)
                {
					ShowMission(mission, ref buttonRect);
					buttonRect.x += buttonRect.width + 5;
				}

				if(GUI.Button(new Rect(Screen.width - 110, 180, 80, 24), "Ok"))
                {
					_sample._state = _sample.Root();
					yield break;
				}

				yield return null;
			}
		}

		void ShowMission(IMission mission, ref Rect buttonRect)
        {
			var message = mission.Text;

			// Only active missions show progress and rewards. A null Rewards collection skips the
			// rewards section entirely.
			if(mission.Status == MissionStatus.Active)
            {
				message += string.Format("\n progress: {0}/{1}", mission.Progress, mission.Requirement);

				var rewards = mission.Rewards;
				if(rewards != null)
                {
					message += "\n Rewards:";
					foreach(var reward in rewards)
						message += string.Format("\n    {0}: {1}", reward.Category, reward.Count);
				}
			}
			GUI.TextField(buttonRect, message);

			var statusButtonRect = new Rect(buttonRect.x, 140, 100, 24);
			// Non-active missions show their status as text; active ones get a button that calls
			// Purchase.
			if(mission.Status != MissionStatus.Active)
				GUI.TextField(statusButtonRect, mission.Status.ToString());
			else  if(GUI.Button(statusButtonRect, _missionCost))
				mission.Purchase();
		}

		/// <summary>
		/// Subscribes every mission in the set to status changes so that the header is recomputed
		/// when any of them changes, then recomputes it immediately.
		/// </summary>
		void OnSetChanged(IMissionSet set)
        {
			foreach(var mission in set)
				mission.StatusChangedEvent += mission1 => UpdateProgress();
			
			UpdateProgress();
		}

		/// <summary>
		/// Counts any mission whose status is not Active as completed; for example, 2 such missions
		/// out of 5 gives "Missions completed: 2/5". An empty set shows "All missions completed".
		/// </summary>
		void UpdateProgress()
        {
			if(_dataModel.MissionSet.Count > 0)
            {
				var count = _dataModel.MissionSet.Count(mission => mission.Status != MissionStatus.Active);
				_progress = string.Format("Missions completed: {0}/{1}", count, _dataModel.MissionSet.Count);
			}
            else
				_progress = string.Format("All missions completed");
		}
	}



	/// <summary>
	/// A race flow whose screen is chosen by which field is set, in priority order: a pending
	/// continuation, a running race, a finished result, and otherwise map and mode selection. The
	/// car is captured at construction, so later garage changes do not affect an open dialog.
	/// </summary>
	sealed class RaceDialog 
	{
		readonly DataModelSample _sample;
		readonly IRaceManager _raceManager;
		readonly ICar _car;
		
		IRace _race;
		/// <summary>
		/// Map and mode start at their default(T) values until a button picks another.
		/// </summary>
		MapId _mapId;
		RaceMode _raceMode;
		bool _fatalTottgle;



		internal RaceDialog(DataModelSample sample)
        {
			_sample = sample;
			_raceManager = DataOwnerSample.DataModel.RaceManager;
			_car = DataOwnerSample.DataModel.Garage.CurrentCar;
		}
		
		internal IEnumerator Run()
        {
			return OnGUI();
		}
		
		IEnumerator OnGUI()
        {
			while(true)
            {
				if(_continuation != null)
					ShowRaceContinuation();
				else  if(_race != null)
					ShowRace();
                else  if(_raceResult != null)
                    ShowRaceFinish(_raceResult);
				else 
                {
                    SelectRace();
					if(GUI.Button(new Rect(Screen.width - 110, 220, 80, 24), "Cancel"))
                    {
					    _sample._state = _sample.Root();
					    yield break;
				    }
                }

				yield return null;
			}
		}
		
		/// <summary>
		/// Lists every MapId and then every RaceMode as button rows 65 pixels apart. The chosen
		/// value of each is drawn as a text field.
		/// </summary>
		void SelectRace()
        {
			var buttonRect = new Rect(90, 5, 60, 24);
			foreach(MapId id in Enum.GetValues(typeof(MapId)).Cast<MapId>())
            {
				if(id == _mapId)
					GUI.TextField(buttonRect, id.ToString());
				else if(GUI.Button(buttonRect, id.ToString()))
					_mapId = id;
				
				buttonRect.x += buttonRect.width + 5;
			}

			buttonRect = new Rect(90, 35, 60, 24);
			foreach(RaceMode mode in Enum.GetValues(typeof(RaceMode)).Cast<RaceMode>())
            {
				if(mode == _raceMode)
					GUI.TextField(buttonRect, mode.ToString());
				else if(GUI.Button(buttonRect, mode.ToString()))
					_raceMode = mode;
				
				buttonRect.x += buttonRect.width + 5;
			}

			if(GUI.Button(new Rect(Screen.width - 200, 220, 80, 24), "Start"))
            {
                // StartRace writes the new race into _race; when _race comes back non-null, the
                // next step shows the race screen. The creation result is only logged.
                var result = _raceManager.StartRace(_mapId, _raceMode, _car, out _race);
				Debug.Log("RaceCreateResult:" + result);
			}
        }
		
		void ShowRace()
        {
			var text = string.Format("MapId: {0}, RaceMode: {1}", _mapId, _raceMode);
			GUI.TextField(new Rect(90, 5, 300, 24), text);

			text = string.Format("Pursuit Level:{0}, Points:{1}", _race.PursuitLevel, _race.PursuitPoints);
			if(_race.ShieldActivity)
				text += "  Shield Activity:" + _race.ShieldActivityTime;
			GUI.TextField(new Rect(90, 32, 300, 24), text);

			text = string.Format("Cash:{0}", _race.Cash);
			GUI.TextField(new Rect(90, 60, 100, 24), text);

			text = string.Format("Points:{0}", _race.RaitingPoints);
			GUI.TextField(new Rect(220, 60, 100, 24), text);


			// Each click on the Distance button adds 1 to the race distance.
			if(GUI.Button(new Rect(90, 90, 120, 24), "Distance:" + _race.Distance))
				_race.Distance += 1;

			// Registers a nitro activation with a random duration between 0.5 and 3.0.
			if(GUI.Button(new Rect(90, 120, 120, 24), "Nitro: Random"))
				_race.RegisterNitroActivation(UnityEngine.Random.Range(0.5f, 3.0f));

			GUI.Label(new Rect(90, 150, 60, 24), "Accident:");
			// The Fatal toggle decides whether an opponent button registers a normal accident or a
			// fatal one.
			_fatalTottgle = GUI.Toggle(new Rect(150, 150, 140, 30), _fatalTottgle, "Fatal");

			var buttonRect = new Rect(90, 180, 60, 24);
			foreach(Opponent opponent in Enum.GetValues(typeof(Opponent)).Cast<Opponent>())
            {
				if(GUI.Button(buttonRect, opponent.ToString()))
                {
					if(!_fatalTottgle)
						_race.RegisterAccident(opponent, 0);
                    else
                    {
						// A fatal accident may return a continuation offer, which switches the
						// next step to the continuation screen. A null offer ends the race
						// immediately.
						_continuation = _race.RegisterAccidentFatal(opponent, 0);
						if(_continuation == null)
                        {
							bool completed;
							RaceResult raceResult;
							// The result is kept only when Stop returns true and reports
							// completion; otherwise the dialog falls back to selection.
							if(_race.Stop(out completed, out raceResult) && completed)
								_raceResult = raceResult;
							_race = null;
							// The loop stops here because _race is now null and later iterations
							// would dereference it.
							break;
						}
					}
				}

				buttonRect.x += buttonRect.width + 5;
			}

			// The null check covers the fatal branch above, which may have just cleared _race.
			if(_race != null && GUI.Button(new Rect(Screen.width - 110, 220, 80, 24), "Cancel"))
            {
				bool completed;
				RaceResult raceResult;
				// Cancelling stops the race and discards its result, so the next step shows
				// selection again.
				_race.Stop(out completed, out raceResult);
				_race = null;
			}
		}



		IRaceContinuation _continuation;


		/// <summary>
		/// Offers to continue after a fatal accident for gold or cash. A successful purchase clears
		/// the continuation, and because _race is still set the next step returns to the race
		/// screen.
		/// </summary>
		void ShowRaceContinuation()
        {
			var price = _continuation.ContinuationPrice;
			var message = string.Format("Price Gold:{0},  Cash:{1}", ToMessage(price.Gold), ToMessage(price.Cash));
			GUI.TextField(new Rect(90, 5, 300, 24), message);

			if(GUI.Button(new Rect(90, 32, 120, 24), "Continue By Gold"))
            {
				if(_continuation.PurchaseContinuation(Currency.Gold) == PurchaseResult.Success)
					_continuation = null;
			}

			if(GUI.Button(new Rect(220, 32, 120, 24), "Continue By Cash"))
            {
				// The null check is needed because a successful gold purchase in this same call
				// has already cleared _continuation.
				if(_continuation != null && _continuation.PurchaseContinuation(Currency.Cash) == PurchaseResult.Success)
					_continuation = null;
			}

			// Finish abandons the offer, stops the race, and keeps the result only on a completed
			// stop.
			if(GUI.Button(new Rect(Screen.width - 110, 220, 80, 24), "Finish"))
            {
				_continuation = null;
				bool completed;
				RaceResult raceResult;
				if(_race.Stop(out completed, out raceResult) && completed)
					_raceResult = raceResult;
				_race = null;
			}
		}



		RaceResult _raceResult;
		/// <summary>
		/// Shows the final totals from the result. Ok clears the result, which returns the dialog
		/// to selection.
		/// </summary>
		void ShowRaceFinish(RaceResult result)
        {
			var message = string.Format("Race finished\nCash:{0}\nRaiting points:{1}\nNitro time:{2}, points:{3}\nDistance:{4}, points:{5}",
            	result.TotalCash,
                result.TotalRaitingPoints, 
                result.NitroTime, 
                result.NitroPoints, 
                result.Distance, 
                result.DistancePoints);

			GUI.TextArea(new Rect(90, 5, 300, 150), message);

			if(GUI.Button(new Rect(Screen.width - 110, 220, 80, 24), "Ok"))
				_raceResult = null;
		}
	}



	/// <summary>
	/// Tunes the car that was current when the dialog opened, using tabs for colours, vinyls, disks
	/// and neons. Each tab lists options: the fitted option as a text field, owned options as
	/// buttons that apply them, and unowned options with gold and cash purchase buttons below them.
	/// Cancel returns to a new GarageDialog.
	/// </summary>
	sealed class TuneCarDialog 
	{
		readonly DataModelSample _sample;


        readonly ICar _car;
		readonly ICarShop _carShop;
		Tabular _tabular;


		enum Tabular 
		{
			Colors,
			Vinyls,
			Disks,
			Neons,
		}


        internal TuneCarDialog(DataModelSample sample) 
        {
            _sample = sample;
			_carShop = DataOwnerSample.DataModel.CarShop;
            _car = DataOwnerSample.DataModel.Garage.CurrentCar;
        }

		internal IEnumerator Run()
        {
			return OnGUI();
		}

		IEnumerator OnGUI()
        {
			while(true)
            {
                var message = string.Format("Current car: {0}({5})\nColor: {1}\nVinyl: {2}\nDisks: {3}\n Noen:{4}", _car.CarId, _car.ColorId, _car.VinylId, _car.DisksId, _car.NeonId, _car.Class.ClassId);
				GUI.TextField(new Rect(90, 5, 260, 100), message);

				var tabularButtonRect = new Rect(90, 110, 60, 24);
				foreach(Tabular tabular in Enum.GetValues(typeof(Tabular)).Cast<Tabular>().ToArray())
                {
					if(tabular == _tabular)
						GUI.TextField(tabularButtonRect, tabular.ToString());
					else  if(GUI.Button(tabularButtonRect, tabular.ToString()))
						_tabular = tabular;
					
                    tabularButtonRect.x += tabularButtonRect.width + 5;
				}

                ShowTabs();

				if(GUI.Button(new Rect(Screen.width - 65, 10, 60, 24), "Cancel"))
                {
					_sample._state = new GarageDialog(_sample).Run();
					yield break;
				}

				yield return null;
			}
		}

		void ShowTabs()
        {
			// Only the selected tab's options are drawn, into the same area at y = 140.
			switch(_tabular)
            {
				case Tabular.Colors: SelectColor(); break;
				case Tabular.Vinyls: SelectVinyl(); break;
				case Tabular.Disks: SelectDisks(); break;
				case Tabular.Neons: SelectNeon(); break;
			}
		}

        /// <summary>
        /// Options are laid out 85 pixels apart along the row.
        /// </summary>
        void SelectColor()
        {
            var buttonRect = new Rect(90, 140, 80, 24);
            foreach(var colorInfo in _car.ColorsInfo)
            {
                var colorId = colorInfo.ColorId;
                var message = colorInfo.ColorId.ToString();
                if(colorId == _car.ColorId)
                    GUI.TextField(buttonRect, message);
                else if(colorInfo.Purchased)
                {
                    if(GUI.Button(buttonRect, message))
                        _car.SetColor(colorId);
                }
                else
                {
                    GUI.TextField(buttonRect, message);
                    ShowPurchaseButtons(colorId, buttonRect);
                }
                buttonRect.x += buttonRect.width + 5;
            }
        }

		/// <summary>
		/// Purchase buttons are drawn only when the colour price list has a price for this colour.
		/// Rect is a struct passed by value, so these offsets do not move the caller's row: for a
		/// row at y = 140, the gold button sits at 164 and the cash button at 188.
		/// </summary>
		void ShowPurchaseButtons(ColorId colorId, Rect rect)
        {
			Price price;
			if(_carShop.ColorsPriceList.GetPrice(colorId, out price))
            {
			    var purchaseResult = PurchaseResult.UnknownError;

                rect.y += 24;            
				if(GUI.Button(rect, "gold:" + ToMessage(price.Gold)))
					purchaseResult = _carShop.Purchase(_car, colorId, Currency.Gold);
            
                rect.y += 24;            
				if(GUI.Button(rect, "cash:" + ToMessage(price.Cash)))
					purchaseResult = _carShop.Purchase(_car, colorId, Currency.Cash);
                
                // A successful purchase fits the colour immediately.
                if(purchaseResult == PurchaseResult.Success)
                    _car.SetColor(colorId);
			}
		}

        void SelectVinyl()
        {
            var buttonRect = new Rect(90, 140, 80, 24);
            foreach(var vinylInfo in _car.VinylsInfo)
            {
                var vinylId = vinylInfo.VinylId;
                var message = vinylId.ToString();
                if(vinylId == _car.VinylId)
                    GUI.TextField(buttonRect, message);
                else if(vinylInfo.Purchased)
                {
                    if(GUI.Button(buttonRect, message))
                        _car.SetVinyl(vinylId);
                }
                else
                {
                    GUI.TextField(buttonRect, message);
                    ShowPurchaseButtons(vinylId, buttonRect);
                }
                buttonRect.x += buttonRect.width + 5;
            }
        }

		/// <summary>
		/// Same layout and rules as the colour purchase buttons, using the vinyl price list and
		/// fitting the vinyl on success.
		/// </summary>
		void ShowPurchaseButtons(VinylId vinylId, Rect rect)
        {
			Price price;
			if(_carShop.VinylsPriceList.GetPrice(vinylId, out price))
            {
			    var purchaseResult = PurchaseResult.UnknownError;

                rect.y += 24;            
				if(GUI.Button(rect, "gold:" + ToMessage(price.Gold)))
					purchaseResult = _carShop.Purchase(_car, vinylId, Currency.Gold);

                rect.y += 24;            
				if(GUI.Button(rect, "cash:" + ToMessage(price.Cash)))
					purchaseResult = _carShop.Purchase(_car, vinylId, Currency.Cash);

                if(purchaseResult == PurchaseResult.Success)
                    _car.SetVinyl(vinylId);
			}
		}

        void SelectDisks()
        {
            var buttonRect = new Rect(90, 140, 80, 24);
            foreach(var disksInfo in _car.DisksInfo)
            {
                var disksId = disksInfo.DisksId;
                var message = disksId.ToString();
                if(disksId == _car.DisksId)
                    GUI.TextField(buttonRect, message);
                else if(disksInfo.Purchased)
                {
                    if(GUI.Button(buttonRect, message))
                        _car.SetDisks(disksId);
                }
                else
                {
                    GUI.TextField(buttonRect, message);
                    ShowPurchaseButtons(disksId, buttonRect);
                }
                buttonRect.x += buttonRect.width + 5;
            }
        }

		/// <summary>
		/// Same layout and rules as the colour purchase buttons, using the disks price list and
		/// fitting the disks on success.
		/// </summary>
		void ShowPurchaseButtons(DisksId disksId, Rect rect)
        {
			Price price;
			if(_carShop.DisksPriceList.GetPrice(disksId, out price))
            {
			    var purchaseResult = PurchaseResult.UnknownError;

                rect.y += 24;            
				if(GUI.Button(rect, "gold:" + ToMessage(price.Gold)))
					purchaseResult = _carShop.Purchase(_car, disksId, Currency.Gold);

                rect.y += 24;            
				if(GUI.Button(rect, "cash:" + ToMessage(price.Cash)))
					purchaseResult = _carShop.Purchase(_car, disksId, Currency.Cash);

                if(purchaseResult == PurchaseResult.Success)
                    _car.SetDisks(disksId);
			}
		}

        void SelectNeon()
        {
            var buttonRect = new Rect(90, 140, 80, 24);
            foreach(var neonInfo in _car.NeonsInfo)
            {
                var neonId = neonInfo.NeonId;
                var message = neonId.ToString();
                if(neonId == _car.NeonId)
                    GUI.TextField(buttonRect, message);
                else if(neonInfo.Purchased)
                {
                    if(GUI.Button(buttonRect, message))
                        _car.SetNeon(neonId);
                }
                else
                {
                    GUI.TextField(buttonRect, message);
                    ShowPurchaseButtons(neonId, buttonRect);
                }
                buttonRect.x += buttonRect.width + 5;
            }
        }

		/// <summary>
		/// Same layout and rules as the colour purchase buttons, using the neon price list and
		/// fitting the neon on success.
		/// </summary>
		void ShowPurchaseButtons(NeonId neonId, Rect rect)
        {
			Price price;
			if(_carShop.NeonsPriceList.GetPrice(neonId, out price))
            {
			    var purchaseResult = PurchaseResult.UnknownError;

                rect.y += 24;            
				if(GUI.Button(rect, "gold:" + ToMessage(price.Gold)))
					purchaseResult = _carShop.Purchase(_car, neonId, Currency.Gold);

                rect.y += 24;            
				if(GUI.Button(rect, "cash:" + ToMessage(price.Cash)))
					purchaseResult = _carShop.Purchase(_car, neonId, Currency.Cash);

                if(purchaseResult == PurchaseResult.Success)
                    _car.SetNeon(neonId);
			}
		}

	}
}
