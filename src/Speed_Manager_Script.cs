/*
 * Runs the player's race: a countdown, forward speed, tilt and arrow-key steering, score, speed
 * steps and fog. Start, or OnEnable on a restart, sets per-car speed limits and starts
 * Start_Race_Input, which holds input and AI through a 3-2-1 and then sets the static Start_Flag.
 * Update does nothing until Start_Flag is set; after that, each frame it calls Speed_Fun to move
 * Car_To_Be_Follow along z, then steers the selected Car, computes game_score from that z, and
 * runs the boost, keyboard, fog and edge checks. Engine pitch is shared through
 * Sound_Manager_Script.CarPitch, and the speed is published in the static global_speed.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Speed_Manager_Script : MonoBehaviour 
{
	public Transform Car_To_Be_Follow;

	public Transform[] Car;

	public Transform Race_Speedometer; 

	/// <summary>
	/// Rewritten every running frame as the follow target's z plus Score_Manager.final_score,
	/// truncated to an int.
	/// </summary>
	public static int game_score;

	/// <summary>
	/// Forward speed in units per second along z; Speed_Fun moves Car_To_Be_Follow by this times
	/// deltaTime.
	/// </summary>
	public float Current_Speed = 15;

	public float Speed_Limit;

	public float Max_Speed, Min_Speed, Acceleration, Deceleration;

	bool oneX=false, twoX=false, threeX=false, fourX=false;
	float oneX_Speed, twoX_Speed, threeX_Speed, fourX_Speed;

	public GameObject[] CarBoost;

	/// <summary>
	/// Set in OnEnable to 26 for novice status and 30 otherwise; it scales how far tilt moves the
	/// car sideways.
	/// </summary>
	public static float Accelerometer_intensity=10;

	public float car_z;
	public TextMesh Game_Score_Counter_Text;
	public Transform[] Digit_Text;

	/// <summary>
	/// While true, Speed_Fun adds a launch ramp of 0.4 per frame until the speed passes 30.
	/// </summary>
	bool start_drive_flag = false;


	public GameObject Alert_Line;

	public TextMesh Race_Score_Counter_Text, Game_Coin_Counter_Text;

	/// <summary>
	/// Static gate for Update; it stays false for the whole countdown.
	/// </summary>
	public static bool Start_Flag = false;

	bool isDis_Flag;
	int t;

	bool isBreak=false;
	public static bool isFog=false;
	public ParticleSystem Spooky_Fog;
	public GameObject Fake_Fog;

	float pitchModifier;
	bool speedflag;
	static float y_rot;
	float ft;
	/// <summary>
	/// z at which the next fog begins; each trigger moves it 3500 further: 3000, then 6500, then
	/// 10000.
	/// </summary>
	float fog_range = 3000;
	/// <summary>
	/// z at which MinimumSpeed raises the limits; it doubles each time: 500, 1000, 2000, 4000.
	/// </summary>
	float dis_speed = 500;
	int speed_level = 2;

	void Start()
	{
        // Only car numbers 0 to 4 without isRepaire set the limits; in any other case the values
        // set in the inspector stay.
        if(UI_Manager.car_number_final == 0 && !(UI_Manager.isRepaire))
        {
            Max_Speed = 40;
            Min_Speed = 35;
            Acceleration = 2f;
            Deceleration = 2f;
        }
        else if(UI_Manager.car_number_final == 1 && !(UI_Manager.isRepaire))
        {
            //Car 2 Level
            Max_Speed = 40;
            Min_Speed = 35;
            Acceleration = 3f;
            Deceleration = 2f;
        }
        else if(UI_Manager.car_number_final == 2 && !(UI_Manager.isRepaire))
        {
            //Car 3 Level
            Max_Speed = 40;
            Min_Speed = 35;
            Acceleration = 3f;
            Deceleration = 2f;
        }
        else if(UI_Manager.car_number_final == 3 && !(UI_Manager.isRepaire))
        {
            //Car 4 Level
            Max_Speed = 40;
            Min_Speed = 35;
            Acceleration = 3f;
            Deceleration = 3f;
        }
        else if(UI_Manager.car_number_final == 4 && !(UI_Manager.isRepaire))
        {
            //Car 1 Level
            Max_Speed = 40;
            Min_Speed = 35;
            Acceleration = 3f;
            Deceleration = 6f;
        }
        Digit_Text[0].GetComponent<Renderer>().enabled = false;
        Digit_Text[1].GetComponent<Renderer>().enabled = false;
        Digit_Text[2].GetComponent<Renderer>().enabled = false;

        start_drive_flag = true;
        StartCoroutine("Start_Race_Input");
	}

	public IEnumerator Start_Race_Input()
	{
		Start_Flag = false;
		// Input is disabled and the AI is held still until the count ends, so nothing moves during
		// 3-2-1.
		CALBEVIK.InputX.enabled = false;

		AI_Manager.Instance.Ten_Hide_Fun();
		Race_Score_Counter_Text.text =  "0";
		Game_Coin_Counter_Text.text =  "0";
		yield return new WaitForSeconds(0.5f);
		Sound_Manager_Script.Instance.Three_Two_One();
		Track_Manager_Script.isAI_Move = false;
		// Each digit shows for 0.45 s and then hides for 0.5 s, so control comes back about 3.35 s
		// after the coroutine starts.
		for(int i = 0; i < 3; i++)
		{
			Digit_Text[i].GetComponent<Renderer>().enabled =true;
			yield return new WaitForSeconds(0.45f);
			Digit_Text[i].GetComponent<Renderer>().enabled = false;
			yield return new WaitForSeconds(0.5f);
			if(i > 0){ Digit_Text[i-1].GetComponent<Renderer>().enabled = false; }
			Digit_Text[i].GetComponent<Renderer>().enabled = false;
		}
		CALBEVIK.InputX.enabled = true;
		Start_Flag = true;
		Track_Manager_Script.isAI_Move = true;
		// The engine loop starts only here, because Three_Two_One stopped source 1.
		Sound_Manager_Script.Instance.Car_Sound();

	}

	void OnEnable()
	{
		// Engine pitch is reset whenever the script is enabled, so a new race does not keep the
		// last race's pitch.
		Sound_Manager_Script.CarPitch = Sound_Manager_Script.CarMinPitch;

		if(UI_Manager.isNovice_Status)
		{
			Accelerometer_intensity = 26;
		}
		else if(!UI_Manager.isNovice_Status)
		{
			Accelerometer_intensity = 30;
		}


		Alert_Line.SetActive(false);

		// CarBoost holds two particle systems per car, at indices 2n and 2n+1; for car 3 these are
		// 6 and 7.
		CarBoost[UI_Manager.car_number_final+UI_Manager.car_number_final].GetComponent<ParticleSystem>().Stop();
		CarBoost[UI_Manager.car_number_final+UI_Manager.car_number_final+1].GetComponent<ParticleSystem>().Stop();
		AI_Manager.Instance.isTen = true;

		if(UI_Manager.is_Restart_Flag)
		{
			// On restart the follow target returns to the origin, and the distance, speed-step
			// and fog state is reset so speed-ups begin again at 500 and fog past 3000.
			Car_To_Be_Follow.position = Vector3.zero;

			car_z = Car_To_Be_Follow.position.z;

			speedflag=false;
			dis_speed = 500;
			fog_range = 3000;
			isFog = false;
			oneX = false;
			twoX = false;
			threeX = false;
			fourX = false;

	
			Digit_Text[0].GetComponent<Renderer>().enabled = false;
			Digit_Text[1].GetComponent<Renderer>().enabled = false;
			Digit_Text[2].GetComponent<Renderer>().enabled = false;

			StartCoroutine("Start_Race_Input");
			start_drive_flag = true;
			Race_UI_Manager_Script.isProtectEffect = false;
			if(UI_Manager.car_number_final == 0)
			{
				// Starting from 0 makes the launch ramp in Speed_Fun build the speed back up from
				// a standstill.
				Current_Speed = 0;
				Max_Speed = 40;
				Min_Speed = 35;
				Acceleration = 2f;
				Deceleration = 2f;
			}
			else if(UI_Manager.car_number_final == 1)
			{
				//Car 2 Level
				Current_Speed = 0;
				Max_Speed = 40;
				Min_Speed = 35;
				Acceleration = 3f;
				Deceleration = 2f;
			}
			else if(UI_Manager.car_number_final == 2)
			{
				//Car 3 Level
				Current_Speed = 0;
				Max_Speed = 40;
				Min_Speed = 35;
				Acceleration = 3f;
				Deceleration = 2f;
			}
			else if(UI_Manager.car_number_final == 3)
			{
				//Car 4 Level
				Current_Speed = 0;
				Max_Speed = 40;
				Min_Speed = 35;
				Acceleration = 3f;
				Deceleration = 3f;
			}
			else if(UI_Manager.car_number_final == 4)
			{
				//Car 1 Level
				Current_Speed = 0;
				Max_Speed = 40;
				Min_Speed = 35;
				Acceleration = 3f;
				Deceleration = 6f;
			}
		}
	}

	void Update () 
	{
		if(Start_Flag)
		{
			Speed_Fun();
			
			Vector3 tilt = Camera.main.ScreenToWorldPoint(Car[UI_Manager.car_number_final].position);
			tilt.y = Input.acceleration.x;
			tilt.y = Mathf.Clamp(tilt.y, -100,100);
			// Only tilt.y reaches the rotation, as yaw = acceleration.x × 15 degrees; a 0.5 tilt
			// gives 7.5°.
			Car[UI_Manager.car_number_final].rotation = Quaternion.Euler( new Vector3(0, tilt.y,0 ) *15);

			Vector3 movement = Vector3.zero;
			movement.x = Input.acceleration.x;
			movement.x *= Time.deltaTime;
			// The sideways step is acceleration.x × deltaTime × intensity; 0.5 × 0.016 × 30 moves
			// the car 0.24 units in that frame.
			Car[UI_Manager.car_number_final].Translate(Vector3.right *movement.x * Accelerometer_intensity);


			float accelerometer_input_value = movement.x * Accelerometer_intensity;

			// Any per-frame sideways step beyond ±0.2 plays the brake sound, unless it is already
			// playing.
			if(accelerometer_input_value > 0.2f || accelerometer_input_value < -0.2f)
			{
				if(!isBreak && !Sound_Manager_Script.Instance.Break_AudioSource.isPlaying)
				{
					Sound_Manager_Script.Instance.Car_Break();
				}
			}

			car_z = Car_To_Be_Follow.position.z;


			// For example, z 1234.7 plus a final_score of 100 gives a score of 1334.
			game_score =(int) (car_z + Score_Manager.final_score);


			Boost_Effect_Fun();


			Game_Score_Counter_Text.text = game_score.ToString();

			KeyBoard_Left_Right_Fun();

			float dis = Vector3.Distance(Car_To_Be_Follow.position, Car[UI_Manager.car_number_final].position);
			// If the car ends up more than 10 units from the follow target, its local z is put
			// back to -10.
			if(dis > 10 && !isDis_Flag)
			{
				Car[UI_Manager.car_number_final].transform.localPosition = new Vector3(Car[UI_Manager.car_number_final].localPosition.x,Car[UI_Manager.car_number_final].localPosition.y,-10f);

			}


			Fog_Check();


			// The alert line is shown while the car's local x is outside ±4.
			if(Car[UI_Manager.car_number_final].localPosition.x < -4 ||Car[UI_Manager.car_number_final].localPosition.x > 4){
				Alert_Line.SetActive(true);
			}else{
				Alert_Line.SetActive(false);
			}
		}
	}

	void Fog_Check()
	{
		// Within this script only the restart path clears isFog, so after one fog no further fog
		// starts until a restart.
		if(car_z > fog_range && !isFog)
		{
			isFog = true;
			fog_range += 3500;
			StopCoroutine("Fog_Start");
			StartCoroutine("Fog_Start");
		}
	}

	IEnumerator Fog_Start()
	{
		Fake_Fog.SetActive(true);
		Color c = Fake_Fog.GetComponent<Renderer>().material.color;
		float alpha=0;
		// Alpha rises by 0.01 every 0.2 s, about 20 s in all to reach 1; after that Fake_Fog is
		// hidden at once.
		while(alpha < 1)
		{
			c.a = alpha;
			Fake_Fog.GetComponent<Renderer>().material.color = c;
			yield return new WaitForSeconds(0.2f);
			alpha = alpha + 0.01f;
		}
		StartCoroutine("Stop_Fog_Effect");
	}

	IEnumerator Stop_Fog_Effect()
	{
		Fake_Fog.SetActive(false);
		yield return 0;
	}

	public static float global_speed;
	void Speed_Fun()
	{
		// The speed step runs first, so a crossing of dis_speed takes effect in this frame's
		// movement.
		MinimumSpeed();
		
		if(CALBEVIK.InputX.GetMouseButtonDown(0) || CALBEVIK.InputX.GetKeyDown(KeyCode.UpArrow))
		{
			 // A new press cancels a pitch fall-off that is still running from the last release.
			 StopCoroutine("DownAccelerationSound");
		}

		if (CALBEVIK.InputX.GetMouseButton(0) || CALBEVIK.InputX.GetKey(KeyCode.UpArrow))
		{
			
			// Pitch rises by 0.003 per held frame up to 2; starting from 1, that takes about 334
			// frames.
			if(Sound_Manager_Script.CarPitch < 2)
			{
				Sound_Manager_Script.CarPitch +=0.003f;
				Sound_Manager_Script.Instance.Car_Pitch_Setup();
			}
			else
			{
				Sound_Manager_Script.Instance.Car_Pitch_Setup();
			}

			if(Current_Speed < Max_Speed)
			{
				// Speed only rises while it is below Max_Speed, so a single step can end slightly
				// above the limit.
				Current_Speed += Acceleration * Time.deltaTime;
			}
		}		
		else if(CALBEVIK.InputX.GetMouseButtonUp(0)||CALBEVIK.InputX.GetKeyUp(KeyCode.UpArrow))
		{
			 // The release frame only starts the pitch fall-off; deceleration begins on the next
			 // frame.
			 StopCoroutine("DownAccelerationSound");
			 StartCoroutine("DownAccelerationSound");
		}
		else if (Current_Speed > Deceleration * Time.deltaTime)
		{
			if(Current_Speed > Min_Speed)
				Current_Speed -= Deceleration * Time.deltaTime;
		}


		// The ramp adds 0.4 per frame whatever deltaTime is, so from 0 it passes 30 after about 76
		// frames.
		if(start_drive_flag)
		{
			Car_To_Be_Follow.transform.position = new Vector3(Car_To_Be_Follow.position.x, Car_To_Be_Follow.position.y, Car_To_Be_Follow.position.z + Current_Speed * Time.deltaTime);
			Current_Speed+=0.4f;
			if(Current_Speed > 30)
			{
				start_drive_flag = false;
			}
		}
		else
		{
			Car_To_Be_Follow.transform.position = new Vector3(Car_To_Be_Follow.position.x, Car_To_Be_Follow.position.y, Car_To_Be_Follow.position.z + Current_Speed * Time.deltaTime);
		}

		// A static copy of the speed for code outside this script.
		global_speed = Current_Speed;
	}


	IEnumerator DownAccelerationSound()
	{
		// Each step lowers pitch by 0.008 after a one-frame wait; going from 2 down to 1 takes 125
		// steps.
		float pitch = Sound_Manager_Script.CarPitch;
		while(pitch > Sound_Manager_Script.CarMinPitch)
		{
			
			Sound_Manager_Script.CarPitch = pitch;
			Sound_Manager_Script.Instance.Car_Pitch_Setup();
			yield return new WaitForSeconds(Time.deltaTime);
			pitch -=0.008f;
		}
	}

	void MinimumSpeed () 
	{
		// While Max_Speed is below 70, each time z passes dis_speed the limits and current speed
		// all go up by 8, so Max goes 40, 48, 56, 64, 72, and then the steps stop.
		if (Max_Speed < 70) 
		{
			if (car_z > dis_speed && !speedflag)
			{
				speedflag=true;
				Max_Speed = Max_Speed + 8;
				Min_Speed = Min_Speed + 8;
				Current_Speed = Current_Speed + 8;
				dis_speed = dis_speed + dis_speed;
				speed_level++;
				speedflag=false;
			}
		}
	}

	/// <summary>
	/// Static, so a boost restarted partway through carries on from the current camera distance.
	/// </summary>
	static float boost_cam_distance = 22f;
	void Boost_Effect_Fun()
	{
		if (CALBEVIK.InputX.GetMouseButtonDown(0) || CALBEVIK.InputX.GetKeyDown(KeyCode.UpArrow))
		{
			CarBoost[UI_Manager.car_number_final+UI_Manager.car_number_final].GetComponent<ParticleSystem>().Play();
			CarBoost[UI_Manager.car_number_final+UI_Manager.car_number_final+1].GetComponent<ParticleSystem>().Play();
			Cam_Smooth_Follow.distance = 22;
			StopCoroutine("Car_Boost_Effect_On");
			StartCoroutine("Car_Boost_Effect_On");
		}		
		if (CALBEVIK.InputX.GetMouseButtonUp(0) || CALBEVIK.InputX.GetKeyUp(KeyCode.UpArrow))
		{
			CarBoost[UI_Manager.car_number_final+UI_Manager.car_number_final].GetComponent<ParticleSystem>().Stop();
			CarBoost[UI_Manager.car_number_final+UI_Manager.car_number_final+1].GetComponent<ParticleSystem>().Stop();
		}
	}

	IEnumerator Car_Boost_Effect_On()
	{
		// The camera pulls out by 0.15 per frame to 24.5, about 17 steps, then moves back in by
		// 0.04 per step to 22, about 63 steps.
		while( boost_cam_distance <  24.5f)
		{
			Cam_Smooth_Follow.distance = boost_cam_distance;
			yield return new WaitForSeconds(Time.deltaTime);
			boost_cam_distance = boost_cam_distance + 0.15f;
		}
		while( boost_cam_distance > 22f)
		{
			Cam_Smooth_Follow.distance = boost_cam_distance;
			yield return new WaitForSeconds(Time.deltaTime);
			boost_cam_distance = boost_cam_distance - 0.04f;
		}
	}

	void KeyBoard_Left_Right_Fun()
	{
		if(CALBEVIK.InputX.GetKey(KeyCode.LeftArrow))
		{
			// Sideways speed is a fifth of forward speed: at 40 units per second the car moves 8
			// units per second sideways.
			Car[UI_Manager.car_number_final].Translate(Vector3.left * Current_Speed * Time.deltaTime *0.2f);
			StopCoroutine("Left_to_Stright");
			StopCoroutine("Right_to_Stright");
			// Stopping both straightening coroutines first leaves one to write the rotation; while
			// the key is held it restarts every frame, so the yaw stays near -5° until release.
			StartCoroutine("Left_to_Stright");
		}
		
		if(CALBEVIK.InputX.GetKey(KeyCode.RightArrow))
		{
			Car[UI_Manager.car_number_final].Translate(Vector3.right * Current_Speed * Time.deltaTime *0.2f);
			StopCoroutine("Right_to_Stright");
			StopCoroutine("Left_to_Stright");
			StartCoroutine("Right_to_Stright");
		}
	}
	IEnumerator Left_to_Stright()
	{
		// Goes from -5 up to 0 in 0.5 steps every 0.01 s, 11 writes that end at 0.
		float ft = -5;
		
		while(ft <= 0)
		{
			Car[UI_Manager.car_number_final].transform.localRotation = Quaternion.Euler(0f, ft, 0f);
			yield return new WaitForSeconds(0.01f);
			ft+= 0.5f;   
		}
	}
	IEnumerator Right_to_Stright()
	{		 
		// Writes 5, 4.5 … 0.5 and ends once the value drops below 0.2.
		float y_rot = 5f;
		while(y_rot >= 0.2f)
		{
			Car[UI_Manager.car_number_final].transform.localRotation = Quaternion.Euler(0f, y_rot, 0f);
			yield return new WaitForSeconds(0.01f);
			y_rot-= 0.5f;
		}
	}

	void OnDisable()
	{
		// Turns off the engine sound and hides the AI's ten when the script is disabled.
		CancelInvoke();
		Sound_Manager_Script.Instance.Car_Sound_Off();
		AI_Manager.Instance.Ten_Hide_Fun();
	}

}
