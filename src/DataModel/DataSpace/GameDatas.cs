/*
 * A serializable player profile that holds gold, cash, experience, level, fuel, skins, car
 * parameters, points, races and missions. It saves the same fields through a fixed-order binary
 * format (SaveBinary and Load), through the Xml* properties, and through the Bson attributes on
 * the fields. Many public setters compare the new value, store it, pass the profile to
 * GameDatasFactory.Prefs.SaveGameDatas and then raise a change event, so an equal value does
 * nothing. The Experience setter reads Account on DataOwnerSample.DataModel and raises Level in a
 * loop. Clone and TakeListeners let a new profile replace an old one and keep the old one's
 * subscribers.
 */
using System;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using CodeStage.AntiCheat.ObscuredTypes;
using DataModel.DataSpace;
using MongoDB.Bson;
using MongoDB.Bson.Serialization.Attributes;
using MongoDB.Bson.Serialization.IdGenerators;
using ServerInit;
using Object = UnityEngine.Object;
using UnityEngine;

namespace DataModel.DataSpace
{
	[Serializable]
	public sealed class GameDatas : BaseInit<GameDatas>
	{
		#region Constructors

		public GameDatas()
		{

		}

		/// <summary>
		/// Serialization constructor; it passes info and context straight to BaseInit.
		/// </summary>
		public GameDatas(SerializationInfo info, StreamingContext context) : base(info, context)
		{

		}

		#endregion

		#region Events

		/// <summary>
		/// Handlers receive the new value and the signed change, which is the new value minus the
		/// old one.
		/// </summary>
		public event Action<ObscuredInt, int> GoldChangedEvent;
		public event Action<ObscuredInt, int> CashChangedEvent;

		public event Action<ObscuredInt> ExperienceChangedEvent;
		public event Action<ObscuredInt> LevelChangedEvent;

		public event Action<ObscuredInt> FuelChangedEvent;
		public event Action<ObscuredInt> TankageChangedEvent;

		public event Action<SkinId> SkinChangedEvent;

		#endregion

		#region Data

		/// <summary>
		/// SaveBinary writes this first with BinaryWriter.Write(string), which throws on null, so
		/// it must be set before saving.
		/// </summary>
		private string _uniqueId;

		private ObscuredInt _gold;
		private ObscuredInt _goldPurchased;
		private ObscuredInt _cash;

		/// <summary>
		/// Writing these public fields directly skips the save, the events and the level-up loop
		/// that the Experience and Level properties run.
		/// </summary>
		public ObscuredInt _experience;
		public ObscuredInt _level;

		private ObscuredInt _fuel;
		private ObscuredInt _tankage;

		/// <summary>
		/// FuelSet stores this in UTC, cut to whole seconds.
		/// </summary>
		[BsonDateTimeOptions(Kind = DateTimeKind.Utc)] private DateTime _fuelRespawn;

		private SkinId _currentSkin;
		/// <summary>
		/// Clone calls ToArray on this array, which throws if the array is null.
		/// </summary>
		private SkinId[] _purchasedSkins;

		private CarParams _carParams;

		private int _points;
		private int _racesCounter;
		private int[] _missions;

		private bool _isTutorialCompleted;

        private bool _isFacebookAwardCompleted;

		private string _userName = string.Empty;

		/// <summary>
		/// SaveBinary writes only the ticks, so Load restores this with Unspecified kind.
		/// </summary>
		[BsonDateTimeOptions(Kind = DateTimeKind.Unspecified)]
		public DateTime RegistrationDateTime;

		#endregion

		#region LogicPart

		public bool isTutorialCompleted
		{
			get { return _isTutorialCompleted; }
			set
			{
				// The setter saves only when the flag really changes.
				if (_isTutorialCompleted != value)
				{
					_isTutorialCompleted = value;
					GameDatasFactory.Prefs.SaveGameDatas(this);
				}
			}
		}

        public bool isFacebookAwardCompleted
        {
            get { return _isFacebookAwardCompleted; }
            set
            {
                if (_isFacebookAwardCompleted != value)
                {
                    _isFacebookAwardCompleted = value;
                    GameDatasFactory.Prefs.SaveGameDatas(this);
                }
            }
        }


	    /// <summary>
	    /// The new profile gets uniqueId and fresh copies of the skin and mission arrays and of the
	    /// car parameters, so edits to the copy do not reach this profile. Event subscribers are
	    /// not copied. Missions is read through its property, so a null list on this profile
	    /// becomes {-1} first.
	    /// </summary>
	    public GameDatas Clone(string uniqueId)
		{
			return new GameDatas
			{
				_uniqueId = uniqueId,

				_gold = this._gold,
				_goldPurchased = this._goldPurchased,
				_cash = this._cash,

				_experience = this._experience,
				_level = this._level,

				_fuel = this._fuel,
				_tankage = this._tankage,
				_fuelRespawn = this._fuelRespawn,
				_currentSkin = this._currentSkin,
				_purchasedSkins = this._purchasedSkins.ToArray(),

				_carParams = this._carParams.Clone(),

				_points = this._points,
				_racesCounter = this._racesCounter,
				_missions = this.Missions.ToArray(),

				RegistrationDateTime = this.RegistrationDateTime,
				_userName = this._userName,
				_isTutorialCompleted = this._isTutorialCompleted,
				_isFacebookAwardCompleted = this._isFacebookAwardCompleted
			};
		}

		/// <summary>
		/// This profile replaces old (GameModel.Reset): it takes old's listeners and tells them each
		/// value that differs, as the setters do.
		/// </summary>
		public void TakeListeners(GameDatas old)
		{
			// These lines append old's handlers to any handlers this profile already has. Old's
			// own subscriptions stay as they are, because delegates are immutable.
			GoldChangedEvent += old.GoldChangedEvent;
			CashChangedEvent += old.CashChangedEvent;
			ExperienceChangedEvent += old.ExperienceChangedEvent;
			LevelChangedEvent += old.LevelChangedEvent;
			FuelChangedEvent += old.FuelChangedEvent;
			TankageChangedEvent += old.TankageChangedEvent;
			SkinChangedEvent += old.SkinChangedEvent;
			// For example, old gold 100 and new gold 150 raise the event with (150, 50).
			if (_gold != old._gold && GoldChangedEvent != null) GoldChangedEvent(_gold, _gold - old._gold);
			if (_cash != old._cash && CashChangedEvent != null) CashChangedEvent(_cash, _cash - old._cash);
			if (_experience != old._experience && ExperienceChangedEvent != null) ExperienceChangedEvent(_experience);
			if (_level != old._level && LevelChangedEvent != null) LevelChangedEvent(_level);
			if (_fuel != old._fuel && FuelChangedEvent != null) FuelChangedEvent(_fuel);
			// The comparison uses the stored base values, but listeners get the total that
			// includes the garage bonus.
			if (_tankage != old._tankage && TankageChangedEvent != null) TankageChangedEvent(Tankage);
			if (_currentSkin != old._currentSkin && SkinChangedEvent != null) SkinChangedEvent(_currentSkin);
		}

		public string UniqueId
		{
			get { return _uniqueId; }
			set { _uniqueId = value; }
		}

		public string userName
		{
			get
			{
				// A null or empty name is replaced by "Player" in the field itself, without a
				// save.
				if (string.IsNullOrEmpty(_userName))
					_userName = "Player";
				return _userName;
			}
			set
			{
				if (_userName != value)
				{
					_userName = value;
					GameDatasFactory.Prefs.SaveGameDatas(this);
				}
			}
		}

	    public LeaderInfo ToLeaderInfo()
	    {
	        // CarParams must be non-null here, because its Cars length is read.
	        return new LeaderInfo
	        {
                CarsCounter = CarParams.Cars.Length, 
                Level = Level, 
                Points = Points, 
                RacesCounter = RacesCounter
	        };
	    }

	    [System.Xml.Serialization.XmlIgnore]
		public ObscuredInt Gold
		{
			get { return _gold; }
			set
			{
				if (_gold != value)
				{
					// The difference is worked out before the field is overwritten. For example,
					// 100 set to 70 passes (70, -30). CheatToolkit.Save runs after the listeners.
					int goldDifferense = value - _gold;
					_gold = value;
					GameDatasFactory.Prefs.SaveGameDatas(this);
					if (GoldChangedEvent != null) GoldChangedEvent(value, goldDifferense);
                    CheatToolkit.Save();
				}
			}
		}

		[System.Xml.Serialization.XmlIgnore]
		public ObscuredInt GoldPurchased
		{
			get { return _goldPurchased; }
			// Plain store with no save and no event. The value is still written by SaveBinary.
			set { _goldPurchased = value; }
		}

		[System.Xml.Serialization.XmlIgnore]
		public ObscuredInt Cash
		{
			get { return _cash; }
			set
			{
				if (_cash != value)
				{
					int cashDifferense = value - _cash;
					_cash = value;
					GameDatasFactory.Prefs.SaveGameDatas(this);
					if (CashChangedEvent != null) CashChangedEvent(value, cashDifferense);
                    CheatToolkit.Save();
				}
			}
		}

		[System.Xml.Serialization.XmlIgnore]
		public ObscuredInt CurrentLevelExprience
		{
			get
			{
				// The result ignores this instance's _experience. It is Account's total experience
				// minus the cumulative maximum of the previous level: 1250 total with 1000 gives
				// 250. Each read overwrites the cached field.
				var summaryExperience = DataOwnerSample.DataModel.Account.Experience;
				var prevSummLevelMaxExperience = DataOwnerSample.DataModel.Account.ExperiencePrevSummLevelMax;

				_currentLevelExprience = summaryExperience - prevSummLevelMaxExperience;

				return _currentLevelExprience;
			}
			set
			{
				if (value < 0)
					value = 0;
				_currentLevelExprience = value;
			}
		}

		private ObscuredInt _currentLevelExprience;

		[System.Xml.Serialization.XmlIgnore]
		public ObscuredInt Experience
		{
			get { return _experience; }
			set
			{
				// The comparison happens before the clamp, so a negative value still goes through
				// the loop, the save and the event when the stored value is already 0.
				if (_experience != value)
				{
					if (value < 0)
						value = 0;

					_experience = value;
					// The condition is checked again after each level, so one large gain can raise
					// several levels. Each step sets Level, which saves and raises
					// LevelChangedEvent; shows the unlock window on reaching level 3; adds 10
					// skill points; refills fuel to Tankage with the respawn time set to now; and
					// adds 10 gold.
					while (CurrentLevelExprience >=
					       DataOwnerSample.DataModel.Account.ExperienceCurrentLevelMax)
					{
						Level = Level + 1;
						if (Level == 3)
							MENewItemUnlockedWindow.ShowText(Localization.Localize("UnlockFreeRideCaption"),
								Localization.Localize("UnlockFreeRideText"), "gg_level_check_selected_default");
						DataOwnerSample.DataModel.Account.AddSkillPoints(10);
						FuelSet(Tankage, DateTime.UtcNow);
						DataOwnerSample.DataModel.Account.AddGold(10);
					}

					// The save and the event come after the loop, so listeners see experience
					// after every level-up.
					GameDatasFactory.Prefs.SaveGameDatas(this);
					if (ExperienceChangedEvent != null) ExperienceChangedEvent(value);
                    CheatToolkit.Save();
				}
			}
		}

		[System.Xml.Serialization.XmlIgnore]
		public ObscuredInt Level
		{
			get { return _level; }
			set
			{
				if (_level != value)
				{
					_level = value;
					GameDatasFactory.Prefs.SaveGameDatas(this);
					if (LevelChangedEvent != null) LevelChangedEvent(value);
                    CheatToolkit.Save();
				}
			}
		}

		[System.Xml.Serialization.XmlIgnore]
		public ObscuredInt Fuel
		{
			get { return _fuel; }
		}

		public void FuelSet(ObscuredInt fuel, DateTime dateTime)
		{
			// When the fuel amount is unchanged, the respawn time is not updated either.
			if (_fuel != fuel)
			{
				_fuel = fuel;
				// The time is cut to whole seconds and marked UTC whatever dateTime's kind is. For
				// example, 12:00:05.730 is stored as 12:00:05.
				_fuelRespawn = new DateTime(dateTime.Year, dateTime.Month, dateTime.Day, dateTime.Hour, dateTime.Minute,
					dateTime.Second, DateTimeKind.Utc);
				GameDatasFactory.Prefs.SaveGameDatas(this);
				if (FuelChangedEvent != null) FuelChangedEvent(fuel);
			}
		}

		[System.Xml.Serialization.XmlIgnore]
		public ObscuredInt Tankage
		{
			// Reads include the garage's car max-fuel bonus when DataModel exists; the setter takes
			// a value with that bonus and stores the base, which SaveBinary writes. For example,
			// base 5 plus bonus 2 reads as 7, and setting 12 stores 10.
			get { return (ObscuredInt)(_tankage + (DataOwnerSample.DataModel != null ? DataOwnerSample.DataModel.Garage.GetCarsMaxFuelBonus() : 0)); } 
			set
			{
				// The bonus is Tankage minus _tankage, so the comparison and the stored value work
				// on the base alone.
				value = value - (Tankage - _tankage);
				if (_tankage != value)
				{
					_tankage = value;
					GameDatasFactory.Prefs.SaveGameDatas(this);
					if (TankageChangedEvent != null) TankageChangedEvent(Tankage);
				}
			}
		}

		[System.Xml.Serialization.XmlIgnore]
		[BsonDateTimeOptions(Kind = DateTimeKind.Unspecified)]
		public DateTime FuelRespawn
		{
			get { return _fuelRespawn; }
		}

		[System.Xml.Serialization.XmlIgnore]
		public SkinId CurrentSkin
		{
			get { return _currentSkin; }
			set
			{
				if (_currentSkin != value)
				{
					_currentSkin = value;
					GameDatasFactory.Prefs.SaveGameDatas(this);

					if (SkinChangedEvent != null) SkinChangedEvent(value);
				}
			}
		}

		[System.Xml.Serialization.XmlIgnore]
		public SkinId[] PurchasedSkins
		{
			// The stored array itself is returned, so changes made to it in place are not saved
			// until the setter is called.
			get { return _purchasedSkins; }
			set
			{
				// The setter saves every time, even when the same array is assigned again.
				_purchasedSkins = value;
				GameDatasFactory.Prefs.SaveGameDatas(this);
			}
		}

		[System.Xml.Serialization.XmlIgnore]
		public int[] Missions
		{
			// Never returns null; a missing list becomes and stays {-1}.
			get { return _missions ?? (_missions = new[] {-1}); }
			set
			{
				_missions = value ?? new[] {-1};
				GameDatasFactory.Prefs.SaveGameDatas(this);
			}
		}

		[System.Xml.Serialization.XmlIgnore]
		public CarParams CarParams
		{
			// The setter saves every time it is called, without comparing, as do the Points and
			// RacesCounter setters below.
			get { return _carParams; }
			set
			{
				_carParams = value;
				GameDatasFactory.Prefs.SaveGameDatas(this);
			}
		}

		[System.Xml.Serialization.XmlIgnore]
		public int Points
		{
			get { return _points; }
			set
			{
				_points = value;
				GameDatasFactory.Prefs.SaveGameDatas(this);
			}
		}

		[System.Xml.Serialization.XmlIgnore]
		public int RacesCounter
		{
			get { return _racesCounter; }
			set
			{
				_racesCounter = value;
				GameDatasFactory.Prefs.SaveGameDatas(this);
			}



		}

		#endregion

		#region Serialization

		/// <summary>
		/// Each SkinId is written as one byte, so skin values must fit in a byte to load back the
		/// same. Missions are written as Int32.
		/// </summary>
		private static SaveFunctor<SkinId> SkinIdSaveFunctor = (skinId, binaryWriter) => binaryWriter.Write((byte) skinId);
		private static SaveFunctor<int> MissionIdSaveFunctor = (missionId, binaryWriter) => binaryWriter.Write(missionId);
		private static LoadFunctor<SkinId> SkinIdLoadFunctor = binaryReader => (SkinId) binaryReader.ReadByte();
		private static LoadFunctor<int> MissionIdLoadFunctor = binaryReader => binaryReader.ReadInt32();

		/// <summary>
		/// Load reads these fields in exactly this order, so any change to the layout must be made
		/// in both methods.
		/// </summary>
		public override void SaveBinary(BinaryWriter writer)
		{
			writer.Write(_uniqueId);

			writer.Write((int)_gold);
			writer.Write((int)_goldPurchased);
			writer.Write((int)_cash);

			writer.Write((int)_experience);
			writer.Write((int)_level);

			writer.Write((int)_fuel);
			writer.Write((int)_tankage);
			// The ticks are relabelled as UTC without any time zone conversion and then cut to
			// whole seconds.
			DateTime fuelRespawnUtc = new DateTime(_fuelRespawn.Ticks, DateTimeKind.Utc);
			DateTime fuelRespawnUtc2 = new DateTime(fuelRespawnUtc.Year, fuelRespawnUtc.Month, fuelRespawnUtc.Day, fuelRespawnUtc.Hour, fuelRespawnUtc.Minute, fuelRespawnUtc.Second, DateTimeKind.Utc);

			writer.Write(fuelRespawnUtc2.Ticks);
			writer.Write((byte)_currentSkin);
			writer.Write(_purchasedSkins, SkinIdSaveFunctor);

			_carParams.SaveBinary(writer);

			writer.Write(_points);
			writer.Write(_racesCounter);
			// Goes through Missions so that a null list is written as {-1}.
			writer.Write(Missions, MissionIdSaveFunctor);

			writer.Write(RegistrationDateTime.Ticks);
			writer.Write(_isTutorialCompleted);
			writer.Write(_userName);
		    writer.Write(_isFacebookAwardCompleted);

        }

		public static GameDatas Load(BinaryReader reader)
		{
			// Fields are assigned directly, so loading raises no events and causes no saves.
			var gameDatas = new GameDatas();

			gameDatas._uniqueId = reader.ReadString();

			gameDatas._gold = reader.ReadInt32();
			gameDatas._goldPurchased = reader.ReadInt32();
			gameDatas._cash = reader.ReadInt32();

			gameDatas._experience = reader.ReadInt32();
			gameDatas._level = reader.ReadInt32();

			gameDatas._fuel = reader.ReadInt32();
			gameDatas._tankage = reader.ReadInt32();
			gameDatas._fuelRespawn = new DateTime(reader.ReadInt64(), DateTimeKind.Utc);
			gameDatas._currentSkin = (SkinId)reader.ReadByte();
			gameDatas._purchasedSkins = reader.ReadArray(SkinIdLoadFunctor);
			gameDatas._carParams = CarParams.Load(reader);

			gameDatas._points = reader.ReadInt32();
			gameDatas._racesCounter = reader.ReadInt32();
			gameDatas._missions = reader.ReadArray(MissionIdLoadFunctor);

			// The ticks are read with no kind, which gives Unspecified, as SaveBinary dropped it.
			gameDatas.RegistrationDateTime = new DateTime(reader.ReadInt64());
			gameDatas._isTutorialCompleted = reader.ReadBoolean();
			gameDatas._userName = reader.ReadString();
		    gameDatas._isFacebookAwardCompleted = reader.ReadBoolean();
			return gameDatas;
		}
		#endregion

		#region Xml

		/// <summary>
		/// The Xml* properties read and write the fields directly, with no save, event or clamp.
		/// XmlFuel is the only one without BsonIgnore.
		/// </summary>
		[BsonIgnore]
		[System.Xml.Serialization.XmlElement("Gold")]
		public int XmlGold
		{
			get { return (int) _gold; }
			set { _gold = (ObscuredInt) value; }
		}

		[BsonIgnore]
		[System.Xml.Serialization.XmlElement("Cash")]
		public int XmlCash
		{
			get { return (int)_cash; }
			set { _cash = (ObscuredInt)value; }
		}

		[BsonIgnore]
		[System.Xml.Serialization.XmlElement("Experience")]
		public int XmlExperience
		{
			get { return (int)_experience; }
			set { _experience = (ObscuredInt)value; }
		}

		[BsonIgnore]
		[System.Xml.Serialization.XmlElement("Level")]
		public int XmlLevel
		{
			get { return (int)_level; }
			set { _level = (ObscuredInt)value; }
		}

		[System.Xml.Serialization.XmlElement("Fuel")]
		public int XmlFuel
		{
			get { return (int)_fuel; }
			set { _fuel = (ObscuredInt)value; }
		}

		[BsonIgnore]
		[System.Xml.Serialization.XmlElement("Tankage")]
		public int XmlTankage
		{
			get { return (int) _tankage; }
			set { _tankage = (ObscuredInt) value; }
		}

		[BsonIgnore]
		[System.Xml.Serialization.XmlElement("FuelRespawn")]
		public DateTime XmlFuelRespawn
		{
			get { return _fuelRespawn; }
			set { _fuelRespawn = value; }
		}

		[BsonIgnore]
		[System.Xml.Serialization.XmlElement("CurrentSkin")]
		public SkinId XmlCurrentSkin
		{
			get { return _currentSkin; }
			set { _currentSkin = value; }
		}

		[BsonIgnore]
		[System.Xml.Serialization.XmlElement("CarParams")]
		public CarParams XmlCarParams
		{
			get { return _carParams; }
			set { _carParams = value; }
		}

		[BsonIgnore]
		[System.Xml.Serialization.XmlElement("PurchasedSkins")]
		public SkinId[] XmlPurchasedSkins
		{
			get { return _purchasedSkins; }
			set { _purchasedSkins = value; }
		}

		[BsonIgnore]
		[System.Xml.Serialization.XmlElement("Missions")]
		public int[] XmlMissions
		{
			// The getter returns {-1} for a null list, but the setter stores its value as given,
			// null included.
			get { return Missions; }
			set { _missions = value; }
		}

		[BsonIgnore]
		[System.Xml.Serialization.XmlElement("Points")]
		public int XmlPoints
		{
			get { return _points; }
			set { _points = value; }
		}

		[BsonIgnore]
		[System.Xml.Serialization.XmlElement("RacesCounter")]
		public int XmlRacesCounter
		{
			get { return _racesCounter; }
			set { _racesCounter = value; }
		}
		#endregion
	}
}
