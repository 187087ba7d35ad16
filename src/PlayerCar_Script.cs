/*
 * Drives the player's bike in a race, sharing its state with GameGUI and GameControl through
 * static fields (Race, Brake, Boost, Vertical, currentSpeed). Awake keeps only the object whose
 * name matches the chosen bike, and Start resets the race flags and sets speed limits for that
 * bike. Each frame Update derives engine RPM from the front wheel, shifts gears and sets engine
 * pitch. While Race is set, it also runs ApplyRace for torque, heat and damage, and SteerCar for
 * steering. Touches on the brake and boost controls set Brake and Boost, a collision with the rock
 * ends the game, and the finish trigger ends the race as a win.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class PlayerCar_Script : MonoBehaviour
{

	//Car Objects And Varivables

	public WheelCollider Front;
	public WheelCollider Back;
	public GameObject[] Wolf1;
	public int i;

	/// <summary>
	/// CurrentGear indexes this array, and ApplyRace and ApplyBrake divide by the chosen entry, so
	/// it needs at least one nonzero ratio.
	/// </summary>
	public float[] GearRatio;

	public int CurrentGear;

	public float EngineTorque = 600.0f;
	public float MaxEngineRPM = 3000.0f;
	public float MinEngineRPM = 1000.0f;

	private float EngineRPM = 0.0f;

	[System.NonSerialized]
	public static float currentSpeed;

	//Car Movments
	public PlayerBikes1 PlayerBike;

	public float CenterOfMassValue;

	[System.NonSerialized]
	public static int steerSensitivity = 7;

	private int Streer = 3;

	[System.NonSerialized]
	public static float Horizontal;

	[System.NonSerialized]
	public static float Vertical;

	public void Awake()
	{
		// Every bike object runs this, so only the one named in GameControl stays active and
		// becomes the camera target.
		if(gameObject.name != GameControl.PlayerBike)
			gameObject.SetActive(false);
		else
			SmoothFollow.target = transform;
		if(PlayerPrefs.GetString("SoundEffect") == "True")
			AudioListener.pause = false;
		else
			AudioListener.pause = true;
	}

	[System.NonSerialized]
	public static bool Race = false;

	[System.NonSerialized]
	public static bool Brake = false;

	[System.NonSerialized]
	public static bool Boost = false;

	/// <summary>
	/// timmer gathers frame time while the bike is overheated, and one damage step happens each
	/// time it passes timmerdelay (0.4 s).
	/// </summary>
	private float timmer = 0;
	private float timmerdelay = 0.4f;
	private GameObject BurnParticle;
	public Renderer mainRenderer;
	private Texture BurnedTex;
	/// <summary>
	/// Start sets this, and OnCollisionEnter compares against it to limit the crash sound.
	/// </summary>
	float lastTime;

	AudioClip cardemagesound;
	public void Start()
	{
		i = 0;
		for( ; i<Wolf1.Length; i++)
			Wolf1[i].animation.Play("run");


		PlayerPrefs.SetInt("Banner", 0);

		Race = false;

		Brake = false;

		Boost = false;

		BurnedTex = Resources.Load("ScorchedEarth") as Texture2D;

		cardemagesound = Resources.Load("Crash") as AudioClip;

		GameGUI.BoostParticles = GameObject.Find("NosBoost");
		GameGUI.BrakeParticles = GameObject.Find("light_glows");

		BurnParticle = GameObject.Find("BurnParticle");

		lastTime = Time.time;

		Time.timeScale = 1;
		//Bike1
		if(GameControl.PlayerBike == "Bike1")
		{
			// Each bike name gets a larger pair of speed limits, from 50/70 up to 110/120.
			GameControl.GetInstance().SetSpeedLimits(50,70);

			PlayerBike = PlayerBikes1.Bike1;

			CenterOfMassValue = 0;
		}//Bike2
		else if(GameControl.PlayerBike == "Bike2")
		{
			GameControl.GetInstance().SetSpeedLimits(70,90);

			PlayerBike = PlayerBikes1.Bike2;

			CenterOfMassValue = 0;
		}//Bike3
		else if(GameControl.PlayerBike == "Bike3")
		{
			GameControl.GetInstance().SetSpeedLimits(90,110);

			PlayerBike = PlayerBikes1.Bike3;

			CenterOfMassValue = -0.4f;
		}//Bike4
		else if(GameControl.PlayerBike == "Bike4")
		{
			GameControl.GetInstance().SetSpeedLimits(110,120);

			PlayerBike = PlayerBikes1.Bike4;

			CenterOfMassValue = 0;
		}

		steerSensitivity = 1;
		rigidbody.centerOfMass = new Vector3(0, -0.25f, 0);

		animation.Play("IdleState");

		// Stronger than Unity's default gravity of -9.81, which keeps the bike pressed to the
		// track.
		Physics.gravity = new Vector3(0, -20, 0);
	}

	public void Update ()
	{
		if(Input.GetKey(KeyCode.X))
		{
			animation.Play ("Left Punch");
			animation["Left Punch"].speed = 1.5f;
		}

		if(Input.GetKey(KeyCode.Z))
		{
			animation.Play ("Right Kick");
			animation["Right Kick"].speed = 1.5f;
		}

		currentSpeed = rigidbody.velocity.magnitude;

		// The engine RPM is the front wheel's rpm scaled by the current gear ratio, as ShiftGears
		// measures each gear. It drives both the gear shifting and the pitch.
		EngineRPM = Front.rpm * GearRatio[CurrentGear];

		ShiftGears();

		// Pitch grows with RPM from 1, e.g. 1500 / 3000 gives 1.5, and is capped at 2 once RPM
		// reaches the maximum. Abs keeps a reverse-spinning wheel from lowering the pitch.
		audio.pitch = Mathf.Abs (EngineRPM / MaxEngineRPM) + 1.0f;

		if ( audio.pitch > 2.0f )
			audio.pitch = 2.0f;

		if(Race == true)
		{
			// A coroutine runs at once up to its first yield, so starting one each frame applies
			// that frame's torque and heat. Only the burn-out branch yields.
			StartCoroutine(ApplyRace());
			SteerCar();
		}

		if (Application.loadedLevel == 4)
		{
			float Stiffness = 0.075f;
			var Front_Stiff = Front.sidewaysFriction;
			Front_Stiff.stiffness = Stiffness;
			Front.sidewaysFriction = Front_Stiff;

			Stiffness = 0.07f;
			var Back_Stiff = Back.sidewaysFriction;
			Back_Stiff.stiffness = Stiffness;
			Back.sidewaysFriction = Back_Stiff;
		}

		//check actions of touch
		foreach (Touch touch in Input.touches) 
		{
			// A held (stationary) touch presses brake or boost and a lifted touch releases them.
			// Moving touches change neither.
			if(touch.phase == TouchPhase.Stationary)
			{
				if(GameGUI.brakePadel.HitTest(touch.position))
				{
					Brake = true;

					ApplyBrake(150);
				}
				if(GameGUI.BoostPos.Contains(touch.position))
					Boost = true;
			}
			else if(touch.phase == TouchPhase.Ended)
			{
				if(GameGUI.brakePadel.HitTest(touch.position))
				{
					Brake = false;

					ApplyBrake(0);

					GameGUI.BrakeParticles.SetActive(false);
				}
				if(GameGUI.BoostPos.Contains(touch.position))
				{
					Boost = false;
					GameGUI.tempIcon = false;
				}
			}
		}
	}

	public IEnumerator ApplyRace()
	{
		if(Race == true)
		{
			// Heat drops 0.3 per frame and boost adds 0.5, so boosting gains 0.2 per frame net.
			if(GameGUI.CarTempurature > 0)
				GameGUI.CarTempurature -= 0.3f;


			if(Brake == true)
				Vertical = 1;
			else if(GameGUI.demageCount <= 2)
				Vertical = -1;


			// Below NormalSpeed the torque is EngineTorque / ratio times Vertical, e.g. 600 / 2 =
			// 300. Boost keeps it up to TopSpeed.
			if(currentSpeed < GameControl.NormalSpeed)
				Front.motorTorque = (EngineTorque / GearRatio[CurrentGear] ) * Vertical;
			else
				Front.motorTorque = 0f;

			if(Boost == true && Brake == false)
			{
				if(currentSpeed < GameControl.TopSpeed)
					Front.motorTorque = (EngineTorque / GearRatio[CurrentGear] ) * Vertical;

				GameGUI.CarTempurature += 0.5f;


				// At 100 or less the damage count clears. Above 100 the heat is held at 101 and
				// damage rises once per 0.4 s, with tempIcon switched on each step to make it
				// blink. At damage 5 the bike burns out.
				if(GameGUI.CarTempurature <= 100)
				{
					GameGUI.demageCount = 0;
				}
				else if(GameGUI.CarTempurature > 100)
				{
					GameGUI.CarTempurature = 101;

					timmer += Time.deltaTime;
					if(timmer > timmerdelay)
					{
						timmer = 0;
						if(GameGUI.demageCount >= 5)
						{
							Time.timeScale = 0.2f;
							ApplyBrake(100);
							Front.motorTorque = 0;
							GameGUI.tempIcon = false;
							ChangeMatColor();
							// WaitForSeconds counts scaled time, so at timeScale 0.2 this waits
							// about 5 real seconds before the game freezes.
							yield return new WaitForSeconds(1);
							GameGUI.gameOver = true;
							Time.timeScale = 0;
						}
						else
						{
							GameGUI.demageCount++;
							if(GameGUI.demageCount == 1)
								GameGUI.tempIcon = true;
							else if(GameGUI.tempIcon)
								GameGUI.tempIcon = false;
							else if(!GameGUI.tempIcon)
								GameGUI.tempIcon = true;
						}
					}
				}
			}
		}
	}

	public void ChangeMatColor()
	{
		foreach(Material mat in mainRenderer.materials)
		{
			mat.SetColor("_Color",new Color(0.165f, 0.165f, 0.165f, 1.0f));
			mat.SetColor("_SpecColor",new Color(0.0f, 0.0f, 0.0f));
			mat.SetTexture("_MainTex",BurnedTex);

		}
	}

	public void SteerCar()
	{
		// With no axis input and no tilt, it returns at once and the last steerAngle stays in
		// place.
		if(Input.GetAxis("Horizontal") < 0 || Input.GetAxis("Horizontal") > 0 || Input.acceleration.x < 0 || Input.acceleration.x > 0){}
		else
			return;

		float MousehSteer = Input.acceleration.x;
		if(Input.acceleration.x == 0)
		{
			MousehSteer = Input.GetAxis("Horizontal");

		}

		// Low input passes through, while anything past ±5 snaps to ±15 and plays the turn
		// animation. For example, speed 40, input 1 and sensitivity 1 gives (280/35 + 2) = 10,
		// which becomes 15. An input of 0.3 gives 3 and stays 3.
		float SteertAngle = ((((320-currentSpeed)/35 )+2 ) * MousehSteer* steerSensitivity);

		if(SteertAngle > 5)
		{
			SteertAngle = 15;
			animation.Play ("Left Turn");
			animation["Left Turn"].speed = 1.5f;

		}
		else if(SteertAngle < -5)
		{
			SteertAngle = -15;
			animation.Play ("Right Trun");
			animation["Right Trun"].speed = 1.5f;
		}

		Front.steerAngle = (SteertAngle);
	}

	public void ShiftGears()
	{
		int AppropriateGear;
		// When over the limit, it picks the lowest gear index that brings RPM under MaxEngineRPM.
		// When under MinEngineRPM, it picks the highest index that lifts RPM above it. If no gear
		// fits, the gear stays.
		if (EngineRPM >= MaxEngineRPM) 
		{
			AppropriateGear = CurrentGear;
			
			for ( int i = 0; i < GearRatio.Length; i++ ) {
				if ( Front.rpm * GearRatio[i] < MaxEngineRPM ) {
					AppropriateGear = i;
					break;
				}
			}
			
			CurrentGear = AppropriateGear;
		}
		
		if (EngineRPM <= MinEngineRPM) {
			AppropriateGear = CurrentGear;
			
			for ( var i = GearRatio.Length-1; i >= 0; i-- ) {
				if ( Front.rpm * GearRatio[i] > MinEngineRPM ) {
					AppropriateGear = i;
					break;
				}
			}
			
			CurrentGear = AppropriateGear;
		}
	}

	public IEnumerator OnCollisionEnter(Collision other)
	{
		if (other.gameObject.tag == "Collider")
		{
			// The crash sound plays at most once every 3 seconds.
			float timeDiff = Time.time - lastTime;
			if(timeDiff < 3)
				{}
			else
			{
				lastTime = Time.time;
				audio.PlayOneShot(cardemagesound);
			}
		}

		// The rock ends the game after the 3-second Dead animation, regardless of tag.
		if(other.gameObject.name == "RockMesh")
		{
			animation.Play("Dead");
			yield return new WaitForSeconds(3);
			Time.timeScale = 0;
			GameGUI.gameOver = true;
		}
	}

	public void OnTriggerEnter(Collider other)
	{
		// Crossing the finish while racing wins the level. A time under the level's stored best
		// time (Minute n and Second n, n = level - 2) becomes the new best time.
		if(other.gameObject.name == "Finish" && Race && !GameGUI.gameOver)
		{
			Race = false;
			GameGUI.gameWin = true;
			Time.timeScale = 0;

			// Level 3, for example, reads and writes the keys "Minute1" and "Second1".
			int n = Application.loadedLevel - 2;
			if(GameGUI.timmer < PlayerPrefs.GetFloat("Minute" + n) * 60 + PlayerPrefs.GetFloat("Second" + n))
			{
				// The time is stored as whole minutes plus the leftover seconds, e.g. 135.5 s
				// becomes 2 and 15.5.
				PlayerPrefs.SetFloat("Minute" + n, (int)(GameGUI.timmer / 60));
				PlayerPrefs.SetFloat("Second" + n, GameGUI.timmer % 60);
			}
		}
	}

	public void ApplyBrake(int brake)
	{
		// Brake torque is applied only while racing with the wheel rolling forward. Once it stops
		// or rolls back, the brake is released and Vertical becomes -0.5, which drives the bike
		// gently below speed 40.
		if(Front.rpm > 0 && Race == true)
		{
			Front.brakeTorque = brake;
			
		}
		else if(Front.rpm <= 0)
		{
			Front.brakeTorque = 0;
			
			Vertical = -0.5f;
			
			if(currentSpeed < 40)
				Front.motorTorque = (EngineTorque / GearRatio[CurrentGear] ) * Vertical;
		}
	}
}
