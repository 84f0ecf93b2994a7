/*
 * Runs a tutorial made of named points, each holding a fixed set of items: popup, enable and
 * disable objects, collision wait, wheel lock, unlock and value, car speed, and statistic.
 * Starting a branch raises start on every item of each point with that name. Active items run
 * OnStart, and items can chain into other branches through TutorialItemStartBranch. The static
 * instance, set in Awake, holds the Linker, which owns the shared popup, wheel sliders, resettable
 * transforms and tutorial colliders, and the static helpers route through it. Reset restores
 * linker state and asks every item to undo itself.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using Object = UnityEngine.Object;

[ExecuteInEditMode]
public class TutorialStart : MonoBehaviour {
	[Serializable]
	public class TutorialPoint {
		[Serializable]
		public class TutorialItemBase {
			public bool isActive;
			public bool resetOnStart;
			public bool endTutorial;

			/// <summary>
			/// currentlyActive is true between a start and its end. executed blocks further starts
			/// until the next reset.
			/// </summary>
			bool currentlyActive;
			bool executed;

			/// <summary>
			/// Only items marked executed get OnReset. Items started with resetOnStart are never
			/// marked, so they are not undone here.
			/// </summary>
			public void RaiseReset() {
				if (!executed) {
					currentlyActive = false;
					return;
				}
				currentlyActive = false;
				executed = false;
				OnReset();
			}
			/// <summary>
			/// With resetOnStart the whole tutorial is reset first and the item stays repeatable.
			/// Otherwise it is marked executed and ignores later starts. The onEnd callback given
			/// to OnStart leads back to RaiseEnd.
			/// </summary>
			public void RaiseStart() {
				if (isActive && !executed) {
					if(resetOnStart) {
						TutorialStart.Reset();
					} else {
						executed = true;
					}
					currentlyActive = true;
					OnStart(delegate {
						RaiseEnd();
					});
					// EndTutorial runs straight after OnStart, whether or not the item's end has
					// fired yet.
					if (endTutorial) {
						TutorialStart.EndTutorial();
					}
				}
			}
			/// <summary>
			/// The currentlyActive guard makes OnEnd run at most once per start, even if onEnd is
			/// invoked several times.
			/// </summary>
			public void RaiseEnd() {
				if(currentlyActive) {
					currentlyActive = false;
					OnEnd();
				}
			}

			protected virtual void OnReset() { }
			protected virtual void OnStart(System.Action onEnd) { }
			protected virtual void OnEnd() { }
		}

		public string pointName;

		public TutorialItemPopup popup;
		public TutorialItemEnableGameObjects enableObjects;
		public TutorialItemDisableGameObjects disableObjects;
		public TutorialItemWaitForCollision waitForCollisions;
		public TutorialItemLockWheel lockWheel;
		public TutorialItemUnlockWheel unlockWheel;
		public TutorialItemWheelValue wheelValue;
		public TutorialItemCarSpeed carSpeed;
		public SendStatistic statistic;

		/// <summary>
		/// Items start in this fixed order, so a popup opens before objects toggle, collisions are
		/// awaited or the wheel changes.
		/// </summary>
		public void RaiseStart() {
			popup.RaiseStart();
			enableObjects.RaiseStart();
			disableObjects.RaiseStart();
			waitForCollisions.RaiseStart();
			lockWheel.RaiseStart();
			unlockWheel.RaiseStart();
			wheelValue.RaiseStart();
			carSpeed.RaiseStart();
			statistic.RaiseStart();
		}

		public void Reset() {
			popup.RaiseReset();
			enableObjects.RaiseReset();
			disableObjects.RaiseReset();
			waitForCollisions.RaiseReset();
			lockWheel.RaiseReset();
			unlockWheel.RaiseReset();
			wheelValue.RaiseReset();
			carSpeed.RaiseReset();
			statistic.RaiseReset();
		}


		[Serializable]
		public class SendStatistic : TutorialItemBase {
			public int partIndex;

			protected override void OnReset() {}
			protected override void OnStart(Action onEnd) {
				
			}
		}

		[Serializable]
		public class TutorialItemCarSpeed : TutorialItemBase {
			public float value = 20.0f;
			public float valueNitro = 30.0f;
			float oldValueNitro;

			/// <summary>
			/// Restores the playerCarSpeed captured at start and clears the speed offset.
			/// </summary>
			protected override void OnReset() {
				LBTrafficGenerator.Instance.playerCarSpeed = oldValueNitro;
				LBTrafficGenerator.Instance.playerCarSpeedOffset = 0.0f;
			}
			protected override void OnStart(Action onEnd) {
				oldValueNitro = LBTrafficGenerator.Instance.playerCarSpeed;
				LBTrafficGenerator.Instance.playerCarSpeed = valueNitro;
				LBTrafficGenerator.Instance.playerCarSpeedOffset = 0.0f; 
			}
		}

		[Serializable]
		public class TutorialItemWheelValue  : TutorialItemBase {
			public float value = 0.5f;
			public bool roadCenter;
			float oldValue;

			/// <summary>
			/// Start saves steerValue, then either steers toward the road center or tweens the
			/// sliders to value over 0.2 s. Reset writes the saved steerValue back.
			/// </summary>
			protected override void OnReset () {
				SliderCentric.steerValue = oldValue;
			}
			protected override void OnStart(Action onEnd) {
				oldValue = SliderCentric.steerValue;
				if (roadCenter) {
					instance.linker.wheels.ToRoadCenter();
				} else {
					instance.linker.wheels.SetValueSmooth(value, 0.2f);
				}
			}
		}

		/// <summary>
		/// Locking also pauses the game through PlayerCarManager, and reset undoes both.
		/// </summary>
		[Serializable]
		public class TutorialItemLockWheel  : TutorialItemBase {
			public TutorialItemStartBranch startBranch;

			protected override void OnReset() {
				SliderCentric.wheelLocked = false;
				PlayerCarManager.GetInstance().gameIsPaused = false;
			}
			protected override void OnStart(Action onEnd) {
				SliderCentric.wheelLocked = true;
				PlayerCarManager.GetInstance().gameIsPaused = true;
			}
		}
		/// <summary>
		/// Start and reset both clear the lock and the pause, so this item only releases a lock set
		/// elsewhere.
		/// </summary>
		[Serializable]
		public class TutorialItemUnlockWheel : TutorialItemBase {
			public TutorialItemStartBranch startBranch;
			
			protected override void OnReset() {
				SliderCentric.wheelLocked = false;
				PlayerCarManager.GetInstance().gameIsPaused = false;
			}
			protected override void OnStart(Action onEnd) {
				SliderCentric.wheelLocked = false;
				PlayerCarManager.GetInstance().gameIsPaused = false;
			}
		}
		/// <summary>
		/// Starts every point named branchName. As a TutorialItemBase it still needs isActive and
		/// fires once per reset unless resetOnStart is set.
		/// </summary>
		[Serializable]
		public class TutorialItemStartBranch : TutorialItemBase {
			public string branchName;

			protected override void OnStart(Action onEnd) {
				StartBranch(branchName);
			}
		}
		/// <summary>
		/// Start freezes time, pauses the game and shows the localized popup with onEnd as its tap
		/// callback. A tap therefore reaches OnEnd, which resumes time, hides the popup and starts
		/// the chained branch.
		/// </summary>
		[Serializable]
		public class TutorialItemPopup : TutorialItemBase {
			public string title;
			public string text;

			public TutorialItemStartBranch startBranch;
			
			/// <summary>
			/// Also resets the nested branch item so it can fire again after the next start.
			/// </summary>
			protected override void OnReset () {
				startBranch.RaiseReset();
				Time.timeScale = 1;
				HidePopup();
			}
			protected override void OnStart (Action onEnd) {
				Time.timeScale = 0.0f;
				PlayerCarManager.GetInstance().gameIsPaused = true;
				ShowPopup(title, text, onEnd);
			}
			protected override void OnEnd() {
				Time.timeScale = 1;
				PlayerCarManager.GetInstance().gameIsPaused = false;
				HidePopup();
				startBranch.RaiseStart();
			}
		}
		/// <summary>
		/// OnStart records each object's activeSelf by index, then activates it. OnReset restores
		/// from those entries, so gameObjects must keep the same length between start and reset.
		/// </summary>
		[Serializable]
		public class TutorialItemEnableGameObjects : TutorialItemBase {
			public GameObject[] gameObjects;
			bool[] states = new bool[0];
			
			protected override void OnReset() {
				int i = 0;
				foreach(GameObject go in gameObjects) {
					go.SetActive(states[i++]);
				}
			}
			protected override void OnStart (Action onEnd) {
				states = new bool[gameObjects.Length];
				int i = 0;
				foreach(GameObject go in gameObjects) {
					states[i++] = go.activeSelf;
					go.SetActive(true);
				}
			}
		}
		/// <summary>
		/// Mirror of the enable item: it saves the states by index, deactivates the objects, and
		/// restores the saved states on reset.
		/// </summary>
		[Serializable]
		public class TutorialItemDisableGameObjects  : TutorialItemBase {
			public GameObject[] gameObjects;
			bool[] states = new bool[0];
			
			protected override void OnReset() {
				int i = 0;
				foreach(GameObject go in gameObjects) {
					go.SetActive(states[i++]);
				}
			}
			protected override void OnStart (Action onEnd) {
				states = new bool[gameObjects.Length];
				int i = 0;
				foreach(GameObject go in gameObjects) {
					states[i++] = go.activeSelf;
					go.SetActive(false);
				}
			}
		}
		
		/// <summary>
		/// Listens for collisions between the car and each prop, and optionally on checkCollider
		/// waiting for the player's collider. In Any mode the first distinct prop hit ends the
		/// item. In All mode the checkCollider hit ends it. OnEnd then picks the success branch
		/// only for All when every prop was hit.
		/// </summary>
		[Serializable]
		public class TutorialItemWaitForCollision  : TutorialItemBase {
			public enum Type {
				Any = 0,
				All = 1,
			}
			
			public Type type;
			
			public ME.MECollider checkCollider;
			public propsCollisionDetection[] props;

			public TutorialItemStartBranch startBranchOnEnd;
			public TutorialItemStartBranch startBranchOnEndSuccess;
			
			/// <summary>
			/// Counts distinct props only, because OnCollision ignores props already in collided.
			/// </summary>
			int collisionsCount = 0;
			System.Action onEnd = null;
			Vector3[] initPos = null;
			Quaternion[] initRot = null;
			Transform[] initParent = null;
			List<propsCollisionDetection> collided = new List<propsCollisionDetection>();

			protected override void OnReset () {
				collisionsCount = 0;
				collided = new List<propsCollisionDetection>();
				onEnd = null;
				startBranchOnEnd.RaiseReset();
				startBranchOnEndSuccess.RaiseReset();


				if (checkCollider != null) {
					checkCollider.waitForObjectCollision = null;
					checkCollider.eventOnObjectCollision -= OnCollisionCheck;
				}
				
				// OnReset runs only after OnStart has marked the item executed, so the init arrays
				// already exist. They are reallocated, with default values, only if props changed
				// size.
				int size = props.Length;


				if (initParent.Length != size) {
					initParent = new UnityEngine.Transform[size];
					initPos = new Vector3[size];
					initRot = new Quaternion[size];
				}
				int i = 0;

				// Props with a rigidbody lose their ConstantForce and re-init any LBMobBehaviour.
				// Every prop gets its saved parent back, but only TUTORIAL_DESTROYABLE props also
				// get their saved local position and rotation.
				foreach(propsCollisionDetection obstacle in props) {
					if( obstacle.rigidbody != null) {
						Destroy(obstacle.GetComponent<ConstantForce>());

						LBMobBehaviour mobBehaviour = obstacle.GetComponent<LBMobBehaviour>();
						if(mobBehaviour != null) {
							mobBehaviour.Init();
						}
					}
					
					obstacle.transform.parent = initParent[i];
					if(obstacle.propsBehaviour == propsCollisionDetection.Behavior.TUTORIAL_DESTROYABLE) {
						obstacle.transform.localPosition = initPos[i];
						obstacle.transform.localRotation = initRot[i];
					}

					i++;
					
					obstacle.onCollisionWithCar -= OnCollision;
				}
			}
			protected override void OnStart (Action onEnd) {
				if (checkCollider != null) {
					checkCollider.waitForObjectCollision = PlayerCarManager.GetInstance().GetCollider();
					checkCollider.eventOnObjectCollision += OnCollisionCheck;
				}
				
				
				
				// Saves parent, local position and local rotation per prop index so OnReset can
				// put each prop back.
				int size = props.Length;
				initParent = new UnityEngine.Transform[size];
				initPos = new Vector3  [size];
				initRot = new Quaternion  [size];
				int i = 0;

				foreach(propsCollisionDetection obstacle in props) {
					initParent[i] = obstacle.transform.parent;

					initPos[i] = obstacle.transform.localPosition;
					initRot[i] = obstacle.transform.localRotation;
					i++;
					obstacle.onCollisionWithCar += OnCollision;
				}

				// Stored so the collision handlers can end the item through RaiseEnd.
				this.onEnd = onEnd;
			}

			protected override void OnEnd() {
				if (checkCollider != null) {
					checkCollider.waitForObjectCollision = null;
					checkCollider.eventOnObjectCollision -= OnCollisionCheck;
				}

				foreach(propsCollisionDetection p in props) {
					p.onCollisionWithCar -= OnCollision;
				}

				// With All and 3 props, 3 distinct hits start startBranchOnEndSuccess. Fewer hits,
				// or Any mode, start startBranchOnEnd.
				if(type == Type.All && collisionsCount >= props.Length) {
					startBranchOnEndSuccess.RaiseStart();
				} else {
					startBranchOnEnd.RaiseStart();
				}
			}

			void OnCollisionCheck(ME.MECollider collider) {
				if(type == Type.All && onEnd != null) {
					onEnd();
				}
			}
			void OnCollision(propsCollisionDetection prop) {
				if(!collided.Contains(prop)) {
					collided.Add(prop);
					if(type == Type.Any && onEnd != null) {
						onEnd();
					}
					// The count still grows in Any mode after onEnd fires, but nothing reads it
					// there.
					collisionsCount ++;
				}
			}
		}
	}
	
	/// <summary>
	/// Groups scene references shared by the items. Init runs from Awake and Reset from the static
	/// Reset.
	/// </summary>
	[Serializable]
	public class Linker {
		[Serializable]
		public class LinkerWheel {
			public SliderCentric[] sliders;
			
			/// <summary>
			/// LinkerWheel is a plain serializable class, so it runs its coroutine on the tutorial
			/// instance.
			/// </summary>
			public void ToRoadCenter() {
				instance.StartCoroutine(ToRoadCenter_INTERNAL());
			}
			
			/// <summary>
			/// Steers once per frame until the car's world z is within ±1. It starts at 0.5 ± 0.2.
			/// After the car crosses to the other side the offset becomes 0.5. For example, z=3
			/// sets 0.7, then crossing to z=-2 sets 0.0.
			/// </summary>
			IEnumerator<bool> ToRoadCenter_INTERNAL() {
				CarController car = PlayerCarManager.GetInstance().carAvatar.GetComponent<CarController>();
				
				float speed = 0.2f;
				float trs = 1;
				int lastSide = 0;
				
				while (car.transform.position.z > trs || car.transform.position.z < -trs) {
					if(car.transform.position.z > trs) {
						if(lastSide == -1) speed = trs * 0.5f;
						lastSide = 1;
						SetValue(0.5f + speed, true);
					} else {
						if(lastSide == 1) speed = trs * 0.5f;
						lastSide = -1;
						SetValue(0.5f - speed, true);
					}
					yield return false;
				}
				// Once the car is inside the band, the steering is centered.
				SetValue(0.5f, true);
			}
			
			/// <summary>
			/// For each slider this cancels its tweens, sets needTween and tweens from fromValue to
			/// value over time. Each step goes to tweenValue and the car, and completion calls
			/// OnTweenComplete.
			/// </summary>
			public void SetValueSmooth(float value, float time) {
				foreach(SliderCentric s in sliders) {
					// The local copy gives each closure its own slider instead of the shared loop
					// variable.
					SliderCentric slider = s;
					slider.needTween = true;
					TweenerGlobal.instance.removeTweens(slider);
					TweenerGlobal.instance.addTween(slider, time, slider.fromValue, value)
					.onUpdate(delegate(SliderCentric obj, float _value) {
						slider.tweenValue = _value;
						SetValue(_value, false);
					})
					.onComplete(delegate(SliderCentric obj) {
						slider.OnTweenComplete();
					}).tag(slider);
				}
			}
			
			/// <summary>
			/// Writes the static steerValue and passes it on to the player car's CarController.
			/// </summary>
			public void SetValue(float value, bool toRoadCenter = false) {
				SliderCentric.steerValue = value;
				CarController car = PlayerCarManager.GetInstance().carAvatar.GetComponent<CarController>();
				if (toRoadCenter)
					car.OnSliderChange(SliderCentric.steerValue);
				else
					car.OnSliderChange(SliderCentric.steerValue);
			}
		}
		
		/// <summary>
		/// Init records the world positions, and Reset puts them back and reactivates the objects.
		/// Init must run first, because Reset reads resetInit.
		/// </summary>
		[Serializable]
		public class LinkerReset {
			public Transform[] reset;
			
			Vector3[] resetInit;
			
			public void Init() {
				int size = reset.Length;
				resetInit = new Vector3[size];
				for(int i = 0; i < size; i++) {
					resetInit[i] = reset[i].position;
				}
			}
			public void Reset() {
				int size = reset.Length;
				for(int i = 0; i < size; i++) {
					reset[i].position = resetInit[i];
					reset[i].gameObject.SetActive(true);
				}
			}
		}
		[Serializable]
		public class LinkerPopup {
			public UILabel popupTitle;
			public UILabel popupText;
			public GameObject popup;
			public TBTap tap;
			
			public System.Action onTap;
			
			public void Init() {
				// Removed before subscribing, so calling Init again keeps a single handler.
				tap.OnTap -= OnTap;
				tap.OnTap += OnTap;
			}
			
			public void Hide() {
				popup.SetActive(false);
			}
			
			/// <summary>
			/// Replaces onTap, so a tap fires only the callback from the most recent Show.
			/// </summary>
			public void Show(string title, string text, System.Action onClose) {
				popup.SetActive(true);
				popupTitle.text = Localization.instance.Get(title);
				popupText.text = Localization.instance.Get(text);
				onTap = onClose;
			}
			
			public void Reset() {
				popup.SetActive(false);
				onTap = null;
			}
			void OnTap(TBComponent a) {
				if (onTap != null)
					onTap();
			}
		}

		/// <summary>
		/// Forwards Init and Reset to every tutorial collider and checkpoint.
		/// </summary>
		[Serializable]
		public class TutorialColliders {
			public TutorialCollider[] colliders;
			public TutorialCheckpoint[] checkpoints;

			public void Init() {
				foreach(TutorialCollider c in colliders) {
					c.Init();
				}
				foreach(TutorialCheckpoint c in checkpoints) {
					c.Init();
				}
			}
			public void Reset() {
				foreach(TutorialCollider c in colliders) {
					c.Reset();
				}
				foreach(TutorialCheckpoint c in checkpoints) {
					c.Reset();
				}
			}
		}

		public LinkerWheel wheels;
		public LinkerPopup popup;
		public LinkerReset reset;
		public TutorialColliders colliders;

		public void Init() {
			popup.Init();
			reset.Init();
			colliders.Init();
		}
		public void Reset() {
			popup.Reset();
			reset.Reset();
			colliders.Reset();
		}
	}
	
	public Linker linker;

	public List<TutorialPoint> points;
	/// <summary>
	/// Filled lazily in Update from the player car once it is available.
	/// </summary>
	public static ME.MECollider carCollider;
	public static TutorialStart instance;

	public GameObject endTutorialTraffic;
	public LBTrafficGenerator endTutorialTrafficSpawner;
	
	/// <summary>
	/// OnEnable reuses Awake. The instance guard makes later calls do nothing once the instance is
	/// set.
	/// </summary>
	public void OnEnable () {
		Awake();
	}
	
	public string prefsKeyStarted = "TutorialStarted";
	public string prefsKeyCinematic = "TutorialCinematic";
	public void Awake() {
		// Only the first instance registers. Under ExecuteInEditMode outside play mode, only the
		// instance is set.
		if(instance != null) return;
		instance = this;
		
		if(!Application.isPlaying) return;

		// Play-mode setup: fixes control sensitivity, marks the tutorial as started and clears the
		// cinematic flag, then initialises the linker.
		PlayerPrefs.SetFloat("controllSens", 0.5f);
		
		PlayerPrefs.SetInt(instance.prefsKeyStarted, 1);
		PlayerPrefs.SetInt(instance.prefsKeyCinematic, 0);
		
		linker.Init();
	}
	
	public void Update() {
		if(carCollider == null) {
			carCollider = PlayerCarManager.GetInstance().GetCollider();
		}
	}
	
	/// <summary>
	/// With no tutorial in the scene the tutorial counts as ended.
	/// </summary>
	public static bool IsEnded() {
		if(instance == null) return true;

		return DataOwnerSample.DataModel.isTutorialCompleted;
	}
	/// <summary>
	/// True only if the cinematic flag is 0, and every call sets it to 1. After Awake the first
	/// call returns true and the second returns false.
	/// </summary>
	public static bool CanPlayCinematic() {
		if(instance == null) return false;

		bool result = PlayerPrefs.GetInt(instance.prefsKeyCinematic, 0) == 0;
		PlayerPrefs.SetInt(instance.prefsKeyCinematic, 1);
		
		return result;
	}
	
	/// <summary>
	/// Resets the linker first, then every point, which undoes only the executed items.
	/// </summary>
	public static void Reset() {
		instance.linker.Reset();
		foreach(TutorialPoint p in instance.points) {
			p.Reset();
		}
	}

	public static void HidePopup() {
		instance.linker.popup.Hide();
	}
	public static void ShowPopup(string title, string text, System.Action onClose) {
		instance.linker.popup.Show(title, text, onClose);
	}
	
	/// <summary>
	/// Starts every point with a matching name, so duplicate names all start and an unknown name
	/// does nothing.
	/// </summary>
	public static void StartBranch(string branch) {
		foreach(TutorialPoint p in instance.points) {
			if(p.pointName == branch) {
				p.RaiseStart();
			}
		}
	}

	/// <summary>
	/// Returns the index of the first matching point, or -1.
	/// </summary>
	public static int GetBranchIndex(string branch) {
		int index = 0;
		foreach(TutorialPoint p in instance.points) {
			if(p.pointName == branch) {
				return index;
			}
			index ++;
		}
		return -1;
	}
	/// <summary>
	/// Returns an empty string when the index is negative or past the end.
	/// </summary>
	public static string GetBranchFromIndex(int index) {
		int currentIndex = 0;
		foreach(TutorialPoint p in instance.points) {
			if(currentIndex == index) {
				return p.pointName;
			}
			currentIndex ++;
		}
		return string.Empty;
	}

	public static string[] GetBranchNames() {
		string[] names = new string[instance.points.Count];
		int index = 0;
		foreach(TutorialPoint p in instance.points) {
			names[index ++] = p.pointName;
		}
		return names;
	}
	
	public void OnCollision(TutorialCollider tutorialPoint) {
		StartBranch(tutorialPoint.pointName);
	}
	
	public void RegisterCheckpoint() {
		// Re-runs linker Init; the popup keeps a single tap handler.
		linker.Init();
	}

	public static void EndTutorial() {
		instance.EndTutorial_INTERNAL();
	}

	/// <summary>
	/// Raises the current race's pursuit level to 2, marks the tutorial as completed, and turns on
	/// the end-of-tutorial traffic and its spawner.
	/// </summary>
	void EndTutorial_INTERNAL() {
		DataOwnerSample.DataModel.RaceManager.CurrentRace.PursuitLevel = 2;
		DataOwnerSample.DataModel.isTutorialCompleted = true;
		endTutorialTrafficSpawner.isActive = true;
		endTutorialTraffic.SetActive(true);
	}
}
