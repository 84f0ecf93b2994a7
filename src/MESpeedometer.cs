/*
 * Builds a dial of count labelled items, then each frame moves the arrow and the caption label
 * toward the current car's speed plus random jitter. SetAngle starts new tweens only when the
 * target angle has changed.
 */
using UnityEngine;
using DataModel.DataSpace;

public class MESpeedometer : MonoBehaviourExt
{
	public Grid grid;
	public MESpeedometerUIItem source;
	public UILabel capLabel;
	public Transform arrow;

	public int count = 13;
	public int step = 40;
	public Vector2 angleClamp = new Vector2(-100, 100);
	
	private int maxSpeed;
	private float lastSpeed;
	private float lastAngle;
	private int speedDelta;
	private float speedChanger;

	
	public void Start ()
	{
		// With count 13 and step 40, the top label reads 480, and that becomes maxSpeed.
		Init(step * (count - 1));
	}
	
	public void Init(int maxSpeed)
	{
		this.maxSpeed = maxSpeed;

		arrow.localEulerAngles = new Vector3(0, 0, angleClamp.x);

		int val = 0;

		for( int n = 0; n < count; n ++)
		{
			MESpeedometerUIItem item = Instantiate(source);
			item.Init(val);
			item.gameObject.name = "Item" + n.ToString("00000");
			grid.AddGridItem(item.transform);
			val += step;
		}

		grid.UpdateGrid();
	}

	public void Update()
	{
		// Random.Range on ints excludes its upper bound, so d runs from -15 to 14.
		int d = Random.Range(-15, 15);
		int sp = DataOwnerSample.DataModel.Garage.CurrentCar.Class.SpeedText;
		if(PlayerCarManager.GetInstance().turbo){
			d *= 2;
			// Turbo doubles the jitter and adds 30%, so a speed of 200 becomes 260.
			sp += Mathf.RoundToInt(sp * 0.3f);
		}

			int mmm = sp;
		 	sp += d;

		// The arrow uses the jittered speed and the caption uses mmm. Lerp clamps the fraction, so
		// 260/480 is about 0.54, which gives an angle near 8 degrees.
		float angleVal = (float)sp / (float)maxSpeed;
		SetAngle(mmm, Mathf.Lerp(angleClamp.x, angleClamp.y, angleVal));
	}

	void SetAngle(int speed, float angle)
	{
		if(lastAngle != angle)
		{
			speedChanger += Time.deltaTime;

			if( speedChanger >= 1f)
			{
				speedChanger = 0f;
				speedDelta = Random.Range(-3, 3);
			}
		
			// Removing this object's tagged tweens first stops them piling up each frame.
			TweenerGlobal.instance.removeTweens((object)this);

			TweenerGlobal.instance.addTween<UILabel>(capLabel, 1, lastSpeed, speed + speedDelta).tag(this).onUpdate((UILabel obj, float value) => {
				lastSpeed = value;
				obj.text = Mathf.RoundToInt(value).ToString();
			});
			
			TweenerGlobal.instance.addTween<Transform>(arrow, 0.5f, arrow.localEulerAngles.z, angle).onUpdate((Transform obj, float value) =>
			                                                                                                  {
				if( obj != null )
					obj.localEulerAngles = new Vector3(0f, 0f, value);
			}).tag(this);
			
			lastAngle = angle;
		}
	}
}
