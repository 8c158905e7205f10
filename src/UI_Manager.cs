/*
 * Drives the front-end menus and the hand-off into a race. It moves one UI camera between screen
 * anchors placed in the scene and records the current screen id through Screen_ID_Manager, which
 * the Escape handler reads each frame to route a back press. Player choices are saved through
 * PlayerPrefsX: car ownership, music, sound, difficulty, handedness and item counters. Start
 * replays the saved options through the same toggle methods the buttons use. The static fields
 * is_Restart_Flag, Life_Counter and car_number_final carry state from the menus into
 * Race_Screen_Setup, which turns on the race cameras, resets the chosen car and pickups when
 * asked, and stores the car's life count.
 */
using UnityEngine;
using CALBEVIK.Ads;
using CALBEVIK;

public class UI_Manager : MonoBehaviour
{
	public static bool isHomeScreen;
	public static bool isCarItemScreen;
	public static bool isCoinShopScreen;
	public static bool isOptionScreen;
	public static bool isScoreScreen;
	public static bool isPlayAreaScreen;
	public static bool isGameOverScreen;
	//local variable
	private int screen_height = 600;

	public Camera UI_Cam;
	public Transform[] Car_Play_Area;
	/// <summary>
	/// When set, the next Race_Screen_Setup puts the player car, coins and AI cars back at their
	/// starting places. The menu, shop and game-over buttons set it, and resuming or repairing
	/// clears it.
	/// </summary>
	public static bool is_Restart_Flag = false;

	//script refrences
	public Track_Manager_Script Track_Manager_Script_Obj;
	public GameObject Speed_Manager_Script_Obj, UI_Manager_Script_Obj, Start_Speedo_Meter_Effect_Manager_Script_Obj;
	public CALBEVIK.AISAnimationCurve UI_Curve;
	public GameObject Start_Car_Light;
	public Transform Start_Play_Button_Animation;
	public Transform Start_Shop_Button_Animation, Start_Option_Button_Animation;
	public GameObject Car_Selection_Screen_Target, Start_Screen_Target, Option_Screen_Target, Score_Screen_Target, Achievements_Screen_Target, Shop_Screen_Target;
	public Transform Bug_Reporter_Screen;
	public GameObject Car_Menu_Empty, Items_Menu_Empty;

	public Texture2D[] Title_Lang;
	string Current_Lang;
	public GameObject Main_Screen_Title;

	public GameObject AI_Car_Empty;

	//selection section
	public static UI_Manager Instance;
	/// <summary>
	/// True only inside Start, while saved options are replayed. The option toggles check it so
	/// that restoring settings at launch does not play click sounds.
	/// </summary>
	private bool isFirstTimeGameStart;
	public GameObject Exit_Popup;
	private bool isReplay_Flag;
	private bool isRestart_Flag;
	
	//referrence
	public GameObject Race_UI_Cam_Script_Obj;
	public TextMesh Car_Selection_Coins;
	public GameObject AIS_More_Button;
	public Camera Main_Cam, Race_UI_Cam;
	public GameObject Main_Play_Area_Screen_Empty;
	
	public GameObject Fake_Fog, Magnet_Indication, Car_Selection_Icon;
	public TextMesh[] Car_Name;
	public GameObject[] Life_Red_Line;
	public GameObject[] Acceleration_Blue_Line, Deceleration_Blue_Line;
	/// <summary>
	/// Lives for the chosen car, minus one. Action_Car_Selection_Button sets it, and
	/// Race_Screen_Setup stores Life_Counter + 1 as the race life count.
	/// </summary>
	public static int Life_Counter;
	
	//Cars and Upgrade
	public TextMesh Cars_Text, Items_Text;
	public GameObject AIS_More_Button_Selection;
	public Transform More_Start_Pos, More_Selection_Pos;
	public GameObject[] Car_number;
	public GameObject[] Car_Price;
	/// <summary>
	/// Index of the car shown on the selection screen. The next and previous buttons keep it
	/// between 0 and 4, and it indexes Car_Price, Car_number, Car_Name and car_amount.
	/// </summary>
	public static int selected_car_number;
	/// <summary>
	/// Set after the first successful pick. The selection icon reappears on the chosen car only
	/// after this flag is set.
	/// </summary>
	private bool OneTimeSelected;

	public Renderer previous_btn_renderer;
	public Renderer next_btn_renderer;
	/// <summary>
	/// Index of the car confirmed for play. Race_Screen_Setup resets Car_Play_Area at this index.
	/// </summary>
	public static int car_number_final;
	public int[] car_amount;

	/// <summary>
	/// These per-car arrays have five slots, matching car indices 0 to 4.
	/// </summary>
	bool [] Selected_Flag = new bool[5];
	int [] Purchased_Car_Int = new int[5];
	int [] Purchased_Car_Int_temp = new int[5];
	bool [] isPurchasedCar = new bool[5];
	float [] Player_Car_Y = new float[5];
	
	public GameObject Car_Selection_Button;
	public Transform Game_Play_Button;
	
	//Options Screen
	public Texture2D Music_On_Texture;
	public Texture2D Music_Off_Texture;
	public Texture2D Sound_On_Texture;
	public Texture2D Sound_Off_Texture;
	public GameObject Music_Renderer;
	public GameObject Sound_Renderer, Sound_Renderer_Pause;
	public TextMesh Music_On_Text, Music_Off_Text;
	public TextMesh Sound_On_Text, Sound_Off_Text, Sound_On_Text_Pause, Sound_Off_Text_Pause;
	public Transform Race_Fog_Button, Race_Pause_Button, Race_Protect_Button;
	public GameObject Novice_Renderer, Pro_Renderer;
	public GameObject Left_Hand_Renderer, Right_Hand_Renderer;
	/// <summary>
	/// These four statics hold the current option states. Each toggle method reads and flips them,
	/// so they must match what is saved before a toggle is called.
	/// </summary>
	public static bool isMusic_Status = true;
	public static bool isSound_Status = true;
	public static bool isNovice_Status = true;
	public static bool isRight_Hand_Status = true;
	int Music_Status_Int, Music_Status_Int_temp;
	int Sound_Status_Int, Sound_Status_Int_temp;
	int Novice_Status_Int, Novice_Status_Int_temp;
	int Handed_Status_Int, Handed_Status_Int_temp;
	
	//Game Over Area
	public Transform Game_Over_Screen_Target;
	
	//In Game purchase section
	public GameObject Repair_Alert_Screen;
	/// <summary>
	/// Repair_Check needs the stored coin total to be strictly greater than this cost, so exactly
	/// 250 coins is not enough.
	/// </summary>
	public static int car_repaire_cost = 250;
	public Transform Car_To_Be_Follow;
	public Transform[] AI_Car_Pos;
	public Transform[] AI_Car;
	public Transform[] Coin_Pattern;
	public Transform Stright_Coin, Curve_Coin;
	public TextMesh Game_Coin_Counter_Text;
	public static bool isRepaire;
	
	int temp_avail_coin, temp_high_score;
	string temp_car_name;
	/// <summary>
	/// Set only while Action_FB_Button runs, so that Action_Score_Back_Button skips ShowHomeAlert
	/// during that round trip.
	/// </summary>
	bool isTemp;
	
	//Items Shop
	public GameObject Repair_Continue_Screen, Alert_Screen;
	public TextMesh Fog_Counter_Text, Protect_Counter_Text, Repair_Counter_Text;
	public TextMesh Race_Fog_Counter_Text, Race_Protect_Counter_Text;
	/// <summary>
	/// When no saved key exists yet, the buy buttons start counting from these values.
	/// </summary>
	public int Fog_Counter, Protect_Counter, Repair_Counter;
	private int Fog_Counter_temp, Protect_Counter_temp, Repair_Counter_temp;
	
	public GameObject FB_Logout_Btn;
	
	/// <summary>
	/// Awake subscribes to language changes so the title texture follows later switches, then
	/// applies the current language once. Car 0 is marked owned on every launch. Instance is set
	/// last, so other scripts see it once Awake has finished.
	/// </summary>
	private void Awake (){
		ShowHomeAlert();

		// For First time Language changed
		AISLocalizationController.Instance.languageChanged += () =>
		{
			Title_Language_Img_Fun();
		};
		Title_Language_Img_Fun();
		
		Purchased_Car_Int[0] = 1;
		PlayerPrefsX.SetInt("Purchased_Car_Prefs_0", Purchased_Car_Int[0]);
		PlayerPrefsX.Save();
		Instance = this;
	}

	//Awake Instance
	void OnEnable (){
		// Re-enabling restores the menu state: the menu and speedometer-effect objects are on, and
		// the race speed object is off.
		UI_Manager_Script_Obj.SetActive (true);
		Start_Speedo_Meter_Effect_Manager_Script_Obj.SetActive (true);
		Speed_Manager_Script_Obj.SetActive (false);
		// IsInvoking with no arguments is true while any Invoke is pending on this behaviour.
		// Checking it avoids stacking a second one-second blink schedule each time the object is
		// re-enabled.
		if (!IsInvoking ()) 
		{
			InvokeRepeating ("Start_Car_Light_On", 1, 1);
		}
	}

	void Action_Multi_Lang_Button (){
		Sound_Manager_Script.Instance.Btn_Sound ();
	}
	void Title_Language_Img_Fun (){
		// The selected language name picks the title texture: English is index 0, German is 10,
		// and any unlisted name falls back to index 0. Title_Lang therefore needs at least 11
		// entries.
		Current_Lang = AISLocalizationController.GetSelectedLanguage.ToString ();
		Debug.Log ("Current Lang : " + Current_Lang);
		switch (Current_Lang){
		case "English": {Main_Screen_Title.GetComponent<Renderer>().material.mainTexture = Title_Lang[0];} break;
		case "Spanish": {Main_Screen_Title.GetComponent<Renderer>().material.mainTexture = Title_Lang[1];} break;
		case "Arabic": {Main_Screen_Title.GetComponent<Renderer>().material.mainTexture = Title_Lang[2];} break;
		case "Chinese": {Main_Screen_Title.GetComponent<Renderer>().material.mainTexture = Title_Lang[3];} break;
		case "French": {Main_Screen_Title.GetComponent<Renderer>().material.mainTexture = Title_Lang[4];} break;
		case "Japanese": {Main_Screen_Title.GetComponent<Renderer>().material.mainTexture = Title_Lang[5];} break;
		case "Russian": {Main_Screen_Title.GetComponent<Renderer>().material.mainTexture = Title_Lang[6];} break;
		case "Korean": {Main_Screen_Title.GetComponent<Renderer>().material.mainTexture = Title_Lang[7];} break;
		case "Dutch": {Main_Screen_Title.GetComponent<Renderer>().material.mainTexture = Title_Lang[8];} break;
		case "Hindi": {Main_Screen_Title.GetComponent<Renderer>().material.mainTexture = Title_Lang[9];} break;
		case "German": {Main_Screen_Title.GetComponent<Renderer>().material.mainTexture = Title_Lang[10];} break;
		default: {Main_Screen_Title.GetComponent<Renderer>().material.mainTexture = Title_Lang[0];} break;
		}
	}
	
	// Start is called just before any of the Update methods is called the first time.
	void Start (){
		// Screen id 0 is the home screen, which the Escape handler treats as the exit prompt.
		Screen_ID_Manager.Active_Screen (0);
		Car_Selection_Coins.text = Score_Manager.Instance.Total_Coin ().ToString ();
		Sound_Manager_Script.Instance.Start_Main_Screen_BG_Sound();
		isFirstTimeGameStart = true;
		// Right-handed placement is the default when no handedness has been stored yet; a stored
		// choice is applied below.
		if (!PlayerPrefs.HasKey ("Handed_Status_Prefs")) Action_Right_Hand_Button ();
		// The handedness default above must run before this replay of saved options.
		// Action_Right_Hand_Button saves its key, so the replay then finds a handedness value.
		Option_Screen_Previous_Setting();
		isFirstTimeGameStart = false;
		isHomeScreen = true;
	}
	
	void Set_Screen_Resolution (){
	}
	
	//Car Light Analogue
	void Start_Car_Light_On (){
		// The light is on for 0.5 s of each 1 s repeat from OnEnable, a half-on, half-off blink.
		Start_Car_Light.GetComponent<Renderer> ().enabled = true;
		Invoke ("Start_Car_Light_Off", 0.5f);
	}
	void Start_Car_Light_Off (){
		Start_Car_Light.GetComponent<Renderer> ().enabled = false;
	}
		
	//Android Back Button
	void AndroidHardwareBack ()
	{
		// Escape is routed by the current screen id to that screen's back action. Ids 0 to 7 are
		// handled here; any other id, such as 8 which Race_Screen_Setup sets for a race, is
		// ignored.
		if (InputX.GetKeyUp (KeyCode.Escape)) {
			switch (Screen_ID_Manager.Active_Screen_Id) {
			case 0:
				{
					Debug.Log ("Exit");
					Exit_Popup.SetActive (true);
				}
				break;

			case 1:
				{
					Debug.Log ("Home Screen");
					Action_Car_Selection_Back_Button();
				}
				break;

			case 2:
				{
					Debug.Log ("Option Screen");
					Action_Option_Back_Button();
				}
				break;

			case 3:
				{
					Debug.Log ("Score Board Screen");
					Action_Score_Back_Button();
				}
				break;

			case 4:
				{
					Debug.Log ("Game Pause Screen");
					Action_Resume_Button();
				}
				break;

			case 5:
				{
					Debug.Log ("Game Over Screen");
					Action_Game_Over_Menu_Button();
				}
				break;

			case 6:
				{
					Debug.Log ("Achievements Screen");
					Action_Achievements_Back_Button();
				}
				break;

			case 7:
				{
					Debug.Log ("Shop Screen");
					Action_Shop_Back_Button();
				}
				break;
			}
		}
	}

	void OnOKClicked (){
		// Replay takes priority when both flags are set. The restart and replay buttons set
		// exactly one flag each before calling this method.
		if (isReplay_Flag) {
			Replay_Game ();
		}
		else if(isRestart_Flag){
			Restart_Game();
		}
	}
	
	void OnCancelClicked () {
		// Input is re-enabled when a prompt is cancelled.
		InputX.enabled = true;
	}

	// Update is called once per frame
	void Update (){
		AndroidHardwareBack ();
	}


	/* Action Section */
	
	//Home Screen Buttons
	public void Action_Start_Play_Button (){
		Sound_Manager_Script.Instance.Btn_Sound ();
		Sound_Manager_Script.Instance.Stop_Main_Screen_BG_Sound();
		// An interstitial is requested before the camera moves to the car selection anchor.
		AISAdmanager.Instance.ShowInterstitial();
		Screen_ID_Manager.Active_Screen (1);
		UI_Cam.transform.position = Car_Selection_Screen_Target.transform.position;
		Car_Selection_Coins.text = Score_Manager.Instance.Total_Coin ().ToString ();
		
		// The Cars tab is opened by default, so the car list rather than the items list shows
		// first.
		Action_Cars_Button ();
		Sound_Manager_Script.Instance.Car_BG_Sound ();
		Invoke("FullAdShow", 0.2f);
	}
	public void Action_Start_Shop_Button (){
		// The shop button opens the same screen 1 as car selection, but with the Items tab, and
		// moves the more-games button to its selection-screen spot.
		AIS_More_Button.transform.position = More_Selection_Pos.position;
		Sound_Manager_Script.Instance.Btn_Sound ();
		Sound_Manager_Script.Instance.Stop_Main_Screen_BG_Sound();
		Sound_Manager_Script.Instance.Car_BG_Sound ();
		
		Screen_ID_Manager.Active_Screen (1);
		Car_Selection_Coins.text = Score_Manager.Instance.Total_Coin ().ToString ();
		UI_Cam.transform.position = Car_Selection_Screen_Target.transform.position;

		
		Items_Menu_Empty.SetActive (true);
		Car_Menu_Empty.SetActive (false);
		Action_Items_Button ();
	}
	public void Action_Start_Option_Button (){
		Sound_Manager_Script.Instance.Btn_Sound ();
		Screen_ID_Manager.Active_Screen (2);
		UI_Cam.transform.position = Option_Screen_Target.transform.position;
	}
	public void Action_Score_Button (){
		Sound_Manager_Script.Instance.Btn_Sound ();
		Screen_ID_Manager.Active_Screen (3);
		UI_Cam.transform.position = Score_Screen_Target.transform.position;
		// Scores are refreshed every time the screen opens.
		Score_Manager.DisplayScores ();
	}
	public void Action_Achievement_Button(){
		Sound_Manager_Script.Instance.Btn_Sound ();
		Screen_ID_Manager.Active_Screen (6);
		UI_Cam.transform.position = Achievements_Screen_Target.transform.position;
	}
	public void Action_Rating_Button(){
		Sound_Manager_Script.Instance.Btn_Sound ();
		Application.OpenURL ("https://www.google.co.in/");
	}
	public void Action_More_Button(){
		Sound_Manager_Script.Instance.Btn_Sound ();
		Application.OpenURL ("http://www.moregames.example/");
	}
	public void Action_AIS_More_Button_Start(){
		Sound_Manager_Script.Instance.Btn_Sound ();
	}
	
	//Home Screen Alert
	public void ShowHomeAlert(){
	}
	
	//Bug Reporter
	public void Action_Bug_Button(){
		Sound_Manager_Script.Instance.Btn_Sound ();
		Bug_Reporter_Screen.gameObject.SetActive(true);
	}
	public void Action_Bug_Reporter_Close_Button(){
		Sound_Manager_Script.Instance.Btn_Sound ();
		Bug_Reporter_Screen.gameObject.SetActive(false);
	}

	//Game Play Button
	public void Action_Game_Play_Button (){
		Sound_Manager_Script.Instance.Play_Btn_Sound ();
		Sound_Manager_Script.Instance.Stop_Main_Screen_BG_Sound();
		Magnet_Indication.SetActive(false);
		Fake_Fog.SetActive(false);
		// The race HUD shows the saved fog and protect counts. PlayerPrefsX fills the temporary
		// fields, which are only read here for display.
		PlayerPrefsX.GetInt ("Fog_Counter_Prefs", out Fog_Counter_temp);
		Race_Fog_Counter_Text.text = Fog_Counter_temp.ToString ();
		PlayerPrefsX.GetInt ("Protect_Counter_Prefs", out Protect_Counter_temp);
		Race_Protect_Counter_Text.text = Protect_Counter_temp.ToString ();
		AI_Car_Empty.SetActive (true);
		// Whether the race is reset depends on is_Restart_Flag as left by the last menu action.
		Race_Screen_Setup ();
	}

	/* Cars Screen */
	public void Action_Car_Selection_Back_Button (){
		ShowHomeAlert();
		// The more-games button goes back to its home spot; screens reached from home move it to
		// More_Selection_Pos.
		AIS_More_Button.transform.position = More_Start_Pos.position;
		Sound_Manager_Script.Instance.Btn_Sound ();
		Sound_Manager_Script.Instance.Start_Main_Screen_BG_Sound();
		Screen_ID_Manager.Active_Screen (0);
		UI_Cam.transform.position = Start_Screen_Target.transform.position;
	}
	public void Action_Cars_Button (){
		Debug.Log ("More 2");
		AIS_More_Button.transform.position = More_Selection_Pos.position;
		Sound_Manager_Script.Instance.Btn_Sound ();
		
		Car_Menu_Empty.SetActive (true);
		Items_Menu_Empty.SetActive (false);
		Items_Text.color = Color.white;
		// The active tab label is tinted gold (0.9, 0.7, 0) and the other goes white;
		// Action_Items_Button does the reverse.
		Cars_Text.color = new Color (0.9f, 0.7f, 0f, 1f);
	}
	public void Action_Car_Selection_Next_Button (){
		// Forward moves are accepted only from indices 0 to 3, so the index ends in 1 to 4. The
		// old car's price, model and name are hidden before the new ones are shown.
		if (selected_car_number < 4) {
			Debug.Log ("Selected Car number : " + selected_car_number);
			Sound_Manager_Script.Instance.Btn_Sound ();
			Car_Selection_Button.SetActive (true);
			Car_Price [selected_car_number].GetComponent<Renderer> ().enabled = false;
			Car_number [selected_car_number].gameObject.SetActive (false);
			Car_Name[selected_car_number].gameObject.SetActive (false);
			selected_car_number++;
			if (selected_car_number > 4) {
				selected_car_number = 1;
			}
			Car_Price [selected_car_number].GetComponent<Renderer> ().enabled = true;
			Car_number [selected_car_number].gameObject.SetActive (true);
			Car_Name[selected_car_number].gameObject.SetActive (true);
			Car_Description_Show();

			// The selection icon shows only on the car confirmed for play, and only after a pick
			// has been made. Browsing to any other car hides it.
			if (car_number_final == selected_car_number) {
				if (OneTimeSelected) {
					Debug.Log ("Next if");
					Car_Selection_Icon.SetActive (true);
				}
			} else {
				Car_Selection_Icon.SetActive (false);
			}

			Sound_Manager_Script.Instance.Car_BG_Sound();
		}
	}
	public void Action_Car_Selection_Previous_Button (){
		// Backward moves are accepted only from indices 1 to 4, so the index ends in 0 to 3. The
		// hide, step, show and icon logic mirror the next button.
		if (selected_car_number > 0) {
			Sound_Manager_Script.Instance.Btn_Sound ();
			Car_Price [selected_car_number].GetComponent<Renderer> ().enabled = false;
			Car_number [selected_car_number].gameObject.SetActive (false);
			Car_Name[selected_car_number].gameObject.SetActive (false);
			selected_car_number--;
			if (selected_car_number < 0) {
				selected_car_number = 4;
			}
			Car_Price [selected_car_number].GetComponent<Renderer> ().enabled = true;
			Car_number [selected_car_number].gameObject.SetActive (true);
			Car_Name[selected_car_number].gameObject.SetActive (true);
			Car_Description_Show();

			if (car_number_final == selected_car_number) {
				if (OneTimeSelected) {
					Debug.Log ("Next else");
					Car_Selection_Icon.SetActive (true);
				}
			} else {
				Car_Selection_Icon.SetActive (false);
			}
			Sound_Manager_Script.Instance.Car_BG_Sound();
		}
	}
	public void Car_Description_Show (){
		// The alpha of the previous arrow's current color is used for both arrows. At index 0 the
		// previous arrow dims to 0.4 and its parent collider is disabled; at index 4 the next
		// arrow does the same. Indices 1 to 3 restore full alpha and enable both colliders.
		var arrow_color = previous_btn_renderer.material.color;
		switch(selected_car_number){
		case 0:{
			arrow_color.a = 0.4f;
			previous_btn_renderer.material.color = arrow_color;
			previous_btn_renderer.transform.parent.GetComponent<Collider>().enabled = false;

			// The bars on show are counts per stat for cars 0 to 4. Life is 1,1,2,2,3, which
			// matches Life_Counter + 1. Acceleration is 1,2,2,3,3. Deceleration is 1,1,1,2,3.
			Life_Red_Line[0].GetComponent<Renderer>().enabled = true;
			Life_Red_Line[1].GetComponent<Renderer>().enabled = false;
			Life_Red_Line[2].GetComponent<Renderer>().enabled = false;
			Acceleration_Blue_Line[0].GetComponent<Renderer>().enabled = true;
			Acceleration_Blue_Line[1].GetComponent<Renderer>().enabled = false;
			Acceleration_Blue_Line[2].GetComponent<Renderer>().enabled = false;
			Deceleration_Blue_Line[0].GetComponent<Renderer>().enabled = true;
			Deceleration_Blue_Line[1].GetComponent<Renderer>().enabled = false;
			Deceleration_Blue_Line[2].GetComponent<Renderer>().enabled = false;
		}break;
		case 1:{
			arrow_color.a = 1f;
			previous_btn_renderer.material.color = arrow_color;
			next_btn_renderer.material.color = arrow_color;
			previous_btn_renderer.transform.parent.GetComponent<Collider>().enabled = true;
			next_btn_renderer.transform.parent.GetComponent<Collider>().enabled = true;

			Life_Red_Line[0].GetComponent<Renderer>().enabled = true;
			Life_Red_Line[1].GetComponent<Renderer>().enabled = false;
			Life_Red_Line[2].GetComponent<Renderer>().enabled = false;
			Acceleration_Blue_Line[0].GetComponent<Renderer>().enabled = true;
			Acceleration_Blue_Line[1].GetComponent<Renderer>().enabled = true;
			Acceleration_Blue_Line[2].GetComponent<Renderer>().enabled = false;
			Deceleration_Blue_Line[0].GetComponent<Renderer>().enabled = true;
			Deceleration_Blue_Line[1].GetComponent<Renderer>().enabled = false;
			Deceleration_Blue_Line[2].GetComponent<Renderer>().enabled = false;
		}break;
		case 2:{
			arrow_color.a = 1f;
			previous_btn_renderer.material.color = arrow_color;
			next_btn_renderer.material.color = arrow_color;
			previous_btn_renderer.transform.parent.GetComponent<Collider>().enabled = true;
			next_btn_renderer.transform.parent.GetComponent<Collider>().enabled = true;

			Life_Red_Line[0].GetComponent<Renderer>().enabled = true;
			Life_Red_Line[1].GetComponent<Renderer>().enabled = true;
			Life_Red_Line[2].GetComponent<Renderer>().enabled = false;
			Acceleration_Blue_Line[0].GetComponent<Renderer>().enabled = true;
			Acceleration_Blue_Line[1].GetComponent<Renderer>().enabled = true;
			Acceleration_Blue_Line[2].GetComponent<Renderer>().enabled = false;
			Deceleration_Blue_Line[0].GetComponent<Renderer>().enabled = true;
			Deceleration_Blue_Line[1].GetComponent<Renderer>().enabled = false;
			Deceleration_Blue_Line[2].GetComponent<Renderer>().enabled = false;
		}break;
		case 3:{
			arrow_color.a = 1f;
			previous_btn_renderer.material.color = arrow_color;
			next_btn_renderer.material.color = arrow_color;
			previous_btn_renderer.transform.parent.GetComponent<Collider>().enabled = true;
			next_btn_renderer.transform.parent.GetComponent<Collider>().enabled = true;

			Life_Red_Line[0].GetComponent<Renderer>().enabled = true;
			Life_Red_Line[1].GetComponent<Renderer>().enabled = true;
			Life_Red_Line[2].GetComponent<Renderer>().enabled = false;
			Acceleration_Blue_Line[0].GetComponent<Renderer>().enabled = true;
			Acceleration_Blue_Line[1].GetComponent<Renderer>().enabled = true;
			Acceleration_Blue_Line[2].GetComponent<Renderer>().enabled = true;
			Deceleration_Blue_Line[0].GetComponent<Renderer>().enabled = true;
			Deceleration_Blue_Line[1].GetComponent<Renderer>().enabled = true;
			Deceleration_Blue_Line[2].GetComponent<Renderer>().enabled = false;
		}break;
		case 4:{
			arrow_color.a = 0.4f;
			next_btn_renderer.material.color = arrow_color;
			previous_btn_renderer.transform.parent.GetComponent<Collider>().enabled = true;
			next_btn_renderer.transform.parent.GetComponent<Collider>().enabled = false;

			Life_Red_Line[0].GetComponent<Renderer>().enabled = true;
			Life_Red_Line[1].GetComponent<Renderer>().enabled = true;
			Life_Red_Line[2].GetComponent<Renderer>().enabled = true;
			Acceleration_Blue_Line[0].GetComponent<Renderer>().enabled = true;
			Acceleration_Blue_Line[1].GetComponent<Renderer>().enabled = true;
			Acceleration_Blue_Line[2].GetComponent<Renderer>().enabled = true;
			Deceleration_Blue_Line[0].GetComponent<Renderer>().enabled = true;
			Deceleration_Blue_Line[1].GetComponent<Renderer>().enabled = true;
			Deceleration_Blue_Line[2].GetComponent<Renderer>().enabled = true;
		}break;
		case 5:{
			Life_Red_Line[0].GetComponent<Renderer>().enabled = true;
			Life_Red_Line[1].GetComponent<Renderer>().enabled = true;
			Life_Red_Line[2].GetComponent<Renderer>().enabled = true;
			Acceleration_Blue_Line[0].GetComponent<Renderer>().enabled = true;
			Acceleration_Blue_Line[1].GetComponent<Renderer>().enabled = true;
			Acceleration_Blue_Line[2].GetComponent<Renderer>().enabled = true;
			Deceleration_Blue_Line[0].GetComponent<Renderer>().enabled = true;
			Deceleration_Blue_Line[1].GetComponent<Renderer>().enabled = true;
			Deceleration_Blue_Line[2].GetComponent<Renderer>().enabled = true;
		}break;
		}
	}
	public void Active_Selected_Car_In_Playarea (){
		// Car_Play_Area needs at least five entries. The loop leaves exactly the confirmed car
		// active and hides the other four.
		Car_number [selected_car_number].gameObject.SetActive (true);
		car_number_final = selected_car_number;
		Game_Play_Button.gameObject.SetActive (true);

		Car_Selection_Icon.SetActive (true);
		for (int i = 0; i <= 4; i++) {
			if (i == car_number_final) {
				Car_Play_Area [car_number_final].gameObject.SetActive (true);
			} else {
				Car_Play_Area [i].gameObject.SetActive (false);
			}
		}
	}
	/// <summary>
	/// Car 0 is free and is always marked purchased. Cars 1 to 4 are read from
	/// Purchased_Car_Prefs_N, where 0 means not owned and 1 means owned. An unowned car is bought
	/// only if total coins are at least its car_amount; otherwise the alert screen opens.
	/// Life_Counter is 0 for cars 0 and 1, 1 for cars 2 and 3, and 2 for car 4, set when the car is
	/// chosen.
	/// </summary>
	public void Action_Car_Selection_Button (){
		Sound_Manager_Script.Instance.Btn_Sound ();
		if (selected_car_number == 0) {
			Active_Selected_Car_In_Playarea();
			Purchased_Car_Int [selected_car_number] = 1;
			PlayerPrefsX.SetInt ("Purchased_Car_Prefs_0", Purchased_Car_Int [selected_car_number]);
			PlayerPrefsX.Save ();
			Life_Counter = 0;
			
			OneTimeSelected = true;
		} else if (selected_car_number == 1) {
			// The saved flag for this car is read fresh from the Purchased_Car_Prefs_1 key on each
			// press rather than taken from Purchased_Car_Int.
			PlayerPrefsX.GetInt ("Purchased_Car_Prefs_1", out Purchased_Car_Int_temp [selected_car_number]);
			if (Purchased_Car_Int_temp [selected_car_number] == 0) {
				// The purchase check uses Total_Coin against car_amount for this index. For
				// example, with a price of 500 and 600 coins, the car is bought, 100 coins remain,
				// and ownership is saved before the car is activated.
				if (Score_Manager.Instance.Total_Coin () >= car_amount [selected_car_number]) {
					Debug.Log ("This car is purchase successfully");
					Coin_Subtraction (car_amount [selected_car_number]);
					Purchased_Car_Int [selected_car_number] = 1;
					PlayerPrefsX.SetInt ("Purchased_Car_Prefs_1", Purchased_Car_Int [selected_car_number]);
					PlayerPrefsX.Save ();
					Active_Selected_Car_In_Playarea ();
					OneTimeSelected = true;
				} else {
					// The car stays unbought, so the lives of the car already chosen stay too.
					Alert_Screen.SetActive (true);
					return;
				}
			} else if (Purchased_Car_Int_temp [selected_car_number] == 1) {
				Debug.Log ("This car already purchased");
				Active_Selected_Car_In_Playarea ();
				OneTimeSelected = true;
			}
			// Car 1 gives one life, the same as the free car.
			Life_Counter = 0;
		} else if (selected_car_number == 2) {
			PlayerPrefsX.GetInt ("Purchased_Car_Prefs_2", out Purchased_Car_Int_temp [selected_car_number]);
			if (Purchased_Car_Int_temp [selected_car_number] == 0) {
				if (Score_Manager.Instance.Total_Coin () >= car_amount [selected_car_number]) {
					Debug.Log ("This car is purchase successfully");
					Coin_Subtraction (car_amount [selected_car_number]);
					Purchased_Car_Int [selected_car_number] = 1;
					PlayerPrefsX.SetInt ("Purchased_Car_Prefs_2", Purchased_Car_Int [selected_car_number]);
					PlayerPrefsX.Save ();
					Active_Selected_Car_In_Playarea ();
					OneTimeSelected = true;
				} else {
					Alert_Screen.SetActive (true);
					return;
				}
			} else if (Purchased_Car_Int_temp [selected_car_number] == 1) {
				Active_Selected_Car_In_Playarea ();
				OneTimeSelected = true;
			}
			// Cars 2 and 3 give two lives.
			Life_Counter = 1;
		} else if (selected_car_number == 3) {
			PlayerPrefsX.GetInt ("Purchased_Car_Prefs_3", out Purchased_Car_Int_temp [selected_car_number]);
			if (Purchased_Car_Int_temp [selected_car_number] == 0) {
				if (Score_Manager.Instance.Total_Coin () >= car_amount [selected_car_number]) {
					Coin_Subtraction (car_amount [selected_car_number]);
					Purchased_Car_Int [selected_car_number] = 1;
					PlayerPrefsX.SetInt ("Purchased_Car_Prefs_3", Purchased_Car_Int [selected_car_number]);
					PlayerPrefsX.Save ();
					Active_Selected_Car_In_Playarea ();
					OneTimeSelected = true;
				} else {
					Alert_Screen.SetActive (true);
					return;
				}
			} else if (Purchased_Car_Int_temp [selected_car_number] == 1) {
				Active_Selected_Car_In_Playarea ();
				OneTimeSelected = true;
			}
			Life_Counter = 1;
		} else if (selected_car_number == 4) {
			PlayerPrefsX.GetInt ("Purchased_Car_Prefs_4", out Purchased_Car_Int_temp [selected_car_number]);
			if (Purchased_Car_Int_temp [selected_car_number] == 0) {
				if (Score_Manager.Instance.Total_Coin () >= car_amount [selected_car_number]) {
					Debug.Log ("This car is purchase successfully");
					Coin_Subtraction (car_amount [selected_car_number]);
					Purchased_Car_Int [selected_car_number] = 1;
					PlayerPrefsX.SetInt ("Purchased_Car_Prefs_4", Purchased_Car_Int [selected_car_number]);
					PlayerPrefsX.Save ();
					Active_Selected_Car_In_Playarea ();
					OneTimeSelected = true;
				} else {
					Alert_Screen.SetActive (true);
					return;
				}
			} else if (Purchased_Car_Int_temp [selected_car_number] == 1) {
				Active_Selected_Car_In_Playarea ();
				OneTimeSelected = true;
			}
			// Car 4 gives three lives.
			Life_Counter = 2;
		}
	}
	
	/* Items Menu Button */
	public void Action_Items_Button (){
		Debug.Log ("In Game Shop");
		Sound_Manager_Script.Instance.Btn_Sound ();
		Items_Menu_Empty.SetActive (true);
		Car_Menu_Empty.SetActive (false);
		Items_Text.color = new Color (0.9f, 0.7f, 0f, 1f);
		Cars_Text.color = Color.white;
		
		// Each counter label is refreshed only if its key has been saved. Otherwise the label
		// keeps whatever text it already shows.
		if (PlayerPrefs.HasKey ("Fog_Counter_Prefs")) {
			Debug.Log ("Fog counter");
			PlayerPrefsX.GetInt ("Fog_Counter_Prefs", out Fog_Counter_temp);
			Fog_Counter_Text.text = Fog_Counter_temp.ToString ();
		}
		if (PlayerPrefs.HasKey ("Protect_Counter_Prefs")) {
			Debug.Log ("protect counter");
			PlayerPrefsX.GetInt ("Protect_Counter_Prefs", out Protect_Counter_temp);
			Protect_Counter_Text.text = Protect_Counter_temp.ToString ();
		}
		if (PlayerPrefs.HasKey ("Repair_Counter_Prefs")) {
			Debug.Log ("Repair counter");
			PlayerPrefsX.GetInt ("Repair_Counter_Prefs", out Repair_Counter_temp);
			Repair_Counter_Text.text = Repair_Counter_temp.ToString ();
		}
	}
	
	/* Option Screen */
	public void Action_Option_Back_Button (){
		ShowHomeAlert();
		AIS_More_Button.transform.position = More_Start_Pos.position;
		Sound_Manager_Script.Instance.Btn_Sound ();
		Screen_ID_Manager.Active_Screen (0);
		UI_Cam.transform.position = Start_Screen_Target.transform.position;
	}
	public void Action_Music_Button (){
		if (!isFirstTimeGameStart) {
			Sound_Manager_Script.Instance.Btn_Sound ();
		}
		// Each press flips the state, saves 0 for off or 1 for on, swaps the label and icon, and
		// stops or restarts the menu background sound. Game_AudioSource[0] is muted or set to full
		// volume.
		if (isMusic_Status) {
			Debug.Log ("Music Off");
			Music_Status_Int = 0;
			PlayerPrefsX.SetInt ("Music_Status_Prefs", Music_Status_Int);
			PlayerPrefsX.Save ();
			isMusic_Status = false;
			Music_On_Text.gameObject.SetActive (false);
			Music_Off_Text.gameObject.SetActive (true);
			Music_Renderer.transform.GetComponent<Renderer> ().material.mainTexture = Music_Off_Texture;
			Sound_Manager_Script.Instance.Stop_Main_Screen_BG_Sound();
			Sound_Manager_Script.Instance.Game_AudioSource[0].volume = 0;
		} else if (!isMusic_Status) {
			Debug.Log ("Music On");
			Music_Status_Int = 1;
			PlayerPrefsX.SetInt ("Music_Status_Prefs", Music_Status_Int);
			PlayerPrefsX.Save ();
			isMusic_Status = true;
			Music_Off_Text.gameObject.SetActive (false);
			Music_On_Text.gameObject.SetActive (true);
			Music_Renderer.transform.GetComponent<Renderer> ().material.mainTexture = Music_On_Texture;
			Sound_Manager_Script.Instance.Start_Main_Screen_BG_Sound();
			Sound_Manager_Script.Instance.Game_AudioSource[0].volume = 1;
		}
	}
	public void Action_Sound_Button (){
		if (!isFirstTimeGameStart){
			Sound_Manager_Script.Instance.Btn_Sound ();
		}
		// Sound effects are switched by setting several sources to volume 0 or 1. The options
		// screen and pause screen indicators are both updated, so the two always agree.
		if (isSound_Status) {
			Debug.Log ("Sound Off");
			Sound_Manager_Script.Instance.Coin_Audio_Source.volume = 0;
			Sound_Manager_Script.Instance.Game_AudioSource [1].volume = 0;
			Sound_Manager_Script.Instance.Coin_Audio_Source.volume = 0;
			Sound_Manager_Script.Instance.Race_Btn_Audio_Source.volume = 0;
			Sound_Manager_Script.Instance.Break_AudioSource.volume = 0;
			
			Sound_Status_Int = 0;
			PlayerPrefsX.SetInt ("Sound_Status_Prefs", Sound_Status_Int);
			PlayerPrefsX.Save ();
			
			isSound_Status = false;

			Sound_On_Text.gameObject.SetActive (false);
			Sound_Off_Text.gameObject.SetActive (true);
			Sound_On_Text_Pause.gameObject.SetActive (false);
			Sound_Off_Text_Pause.gameObject.SetActive (true);
			Sound_Renderer.transform.GetComponent<Renderer> ().material.mainTexture = Sound_Off_Texture;
			Sound_Renderer_Pause.transform.GetComponent<Renderer> ().material.mainTexture = Sound_Off_Texture;
		} else if (!isSound_Status) {
			Debug.Log ("Sound On");
			Sound_Manager_Script.Instance.Coin_Audio_Source.volume = 1;
			Sound_Manager_Script.Instance.Game_AudioSource [1].volume = 1;
			Sound_Manager_Script.Instance.Coin_Audio_Source.volume = 1;
			Sound_Manager_Script.Instance.Race_Btn_Audio_Source.volume = 1;
			Sound_Manager_Script.Instance.Break_AudioSource.volume = 1;

			Sound_Status_Int = 1;
			PlayerPrefsX.SetInt ("Sound_Status_Prefs", Sound_Status_Int);
			PlayerPrefsX.Save ();

			isSound_Status = true;

			Sound_Off_Text.gameObject.SetActive (false);
			Sound_On_Text.gameObject.SetActive (true);
			Sound_Off_Text_Pause.gameObject.SetActive (false);
			Sound_On_Text_Pause.gameObject.SetActive (true);
			Sound_Renderer.transform.GetComponent<Renderer> ().material.mainTexture=Sound_On_Texture;
			Sound_Renderer_Pause.transform.GetComponent<Renderer> ().material.mainTexture=Sound_On_Texture;
		}
	}
	public void Action_Novice_Button (){
		if (!isFirstTimeGameStart) {
			Sound_Manager_Script.Instance.Btn_Sound ();
		}
		// Novice sets the shared accelerometer intensity to 26 and Pro sets it to 30. The saved
		// value is 1 for Novice and 0 for Pro.
		Speed_Manager_Script.Accelerometer_intensity = 26;
		isNovice_Status = true;
		Novice_Status_Int = 1;
		PlayerPrefsX.SetInt ("Novice_Status_Prefs", Novice_Status_Int);
		PlayerPrefsX.Save ();
		Novice_Renderer.GetComponent<Renderer> ().enabled = true;
		Pro_Renderer.GetComponent<Renderer> ().enabled = false;
	}
	public void Action_Pro_Button (){
		if (!isFirstTimeGameStart) {
			Sound_Manager_Script.Instance.Btn_Sound ();
		}
		Speed_Manager_Script.Accelerometer_intensity = 30;
		isNovice_Status = false;
		Novice_Status_Int = 0;
		PlayerPrefsX.SetInt ("Novice_Status_Prefs", Novice_Status_Int);
		PlayerPrefsX.Save ();
		Pro_Renderer.GetComponent<Renderer> ().enabled = true;
		Novice_Renderer.GetComponent<Renderer> ().enabled = false;
	}
	
	public void Action_Right_Hand_Button (){
		if (!isFirstTimeGameStart) {
			Sound_Manager_Script.Instance.Btn_Sound ();
		}
		isRight_Hand_Status = true;
		// The world point of the screen's bottom-right corner sets the button x positions. For
		// example, if that x is 7, the right-handed layout puts the three race buttons at x = -7,
		// while the left-handed layout puts them at 7 - 7/2.8 = 4.5. Only x changes.
		Vector3 screen_edge = Race_UI_Cam.ScreenToWorldPoint (new Vector3 (Screen.width, 0, 0));
		Race_Fog_Button.position = new Vector3 (-screen_edge.x, Race_Fog_Button.position.y, Race_Fog_Button.position.z);
		Race_Pause_Button.position = new Vector3 (-screen_edge.x, Race_Pause_Button.position.y, Race_Pause_Button.position.z);
		Race_Protect_Button.position = new Vector3 (-screen_edge.x, Race_Protect_Button.position.y, Race_Protect_Button.position.z);

		Handed_Status_Int = 1;
		PlayerPrefsX.SetInt ("Handed_Status_Prefs", Handed_Status_Int);
		PlayerPrefsX.Save ();
		Right_Hand_Renderer.GetComponent<Renderer> ().material.color = Color.yellow;
		Left_Hand_Renderer.GetComponent<Renderer> ().material.color = Color.white;
	}
	public void Action_Left_Hand_Button (){
		if (!isFirstTimeGameStart) {
			Sound_Manager_Script.Instance.Btn_Sound ();
		}
		isRight_Hand_Status = false;
		Vector3 screen_edge = Race_UI_Cam.ScreenToWorldPoint (new Vector3(Screen.width,0,0));
		Race_Fog_Button.position = new Vector3 (screen_edge.x - (screen_edge.x / 2.8f), Race_Fog_Button.position.y, Race_Fog_Button.position.z);
		Race_Pause_Button.position = new Vector3 (screen_edge.x - (screen_edge.x / 2.8f), Race_Pause_Button.position.y, Race_Pause_Button.position.z);
		Race_Protect_Button.position = new Vector3 (screen_edge.x - (screen_edge.x / 2.8f), Race_Protect_Button.position.y, Race_Protect_Button.position.z);

		Handed_Status_Int = 0;
		PlayerPrefsX.SetInt ("Handed_Status_Prefs", Handed_Status_Int);
		PlayerPrefsX.Save ();
		Left_Hand_Renderer.GetComponent<Renderer> ().material.color = Color.yellow;
		Right_Hand_Renderer.GetComponent<Renderer> ().material.color = Color.white;
	}
	/// <summary>
	/// The flags are forced before the toggles run so that each pair of music and sound toggles
	/// ends where it began. For example, music set true turns off (saves 0), then back on (saves
	/// 1), and restarts the background sound. Handedness is set to left and then to right, which
	/// repositions the buttons and saves 1.
	/// </summary>
	public void Action_Option_Restore_Default_Button (){
		Sound_Manager_Script.Instance.Btn_Sound ();
		isMusic_Status = true;
		isSound_Status = true;
		isNovice_Status = true;
		Sound_On_Text_Pause.gameObject.SetActive (true);
		Sound_Off_Text_Pause.gameObject.SetActive (false);
		Sound_Renderer_Pause.transform.GetComponent<Renderer> ().material.mainTexture = Sound_On_Texture;
		Novice_Renderer.GetComponent<Renderer> ().enabled = true;
		Pro_Renderer.GetComponent<Renderer> ().enabled = false;
		isRight_Hand_Status = false;
		Left_Hand_Renderer.GetComponent<Renderer> ().material.color = Color.yellow;
		Right_Hand_Renderer.GetComponent<Renderer> ().material.color = Color.white;
		Action_Novice_Button ();
		Action_Music_Button ();
		Action_Music_Button ();
		Action_Sound_Button ();
		Action_Sound_Button ();
		Action_Right_Hand_Button ();
	}
	public void Option_Screen_Previous_Setting (){
		// The flag is set to the opposite of the stored value before the toggle runs, so the
		// toggle lands on the saved state. For example, stored 1 sets isMusic_Status false, and
		// Action_Music_Button then turns music on and saves 1 again.
		if(PlayerPrefs.HasKey("Music_Status_Prefs"))
			{
				PlayerPrefsX.GetInt ("Music_Status_Prefs", out Music_Status_Int_temp);
				if(Music_Status_Int_temp == 1)
				{
					isMusic_Status = false;
					Action_Music_Button ();
					Debug.Log ("Music ON.!!");
				}
				if(Music_Status_Int_temp == 0)
				{
					isMusic_Status = true;
					Action_Music_Button ();
					Debug.Log ("Music OFF.!!");
				}
			}
			if(PlayerPrefs.HasKey("Sound_Status_Prefs"))
				{
					PlayerPrefsX.GetInt ("Sound_Status_Prefs", out Sound_Status_Int_temp);
					if (Sound_Status_Int_temp == 1){
						isSound_Status = false;
						Action_Sound_Button ();
					}else if (Sound_Status_Int_temp == 0)
					{
						isSound_Status = true;
						Action_Sound_Button ();
					}
				}
			// Novice and Pro are not toggles, so the matching button method is called directly.
			// Any stored value other than 0 or 1 changes nothing.
			if (PlayerPrefs.HasKey ("Novice_Status_Prefs")) {
			PlayerPrefsX.GetInt ("Novice_Status_Prefs", out Novice_Status_Int_temp);
			if (Novice_Status_Int_temp == 1) {
				Action_Novice_Button ();
			} else if (Novice_Status_Int_temp == 0) {
				Action_Pro_Button ();
			}
		}
		if (PlayerPrefs.HasKey ("Handed_Status_Prefs")) {
			Debug.Log("Hand Check");
			PlayerPrefsX.GetInt ("Handed_Status_Prefs", out Handed_Status_Int_temp);
			if (Handed_Status_Int_temp == 1) {
				Action_Right_Hand_Button ();
				Debug.Log("Hand Check 2");
			} else if (Handed_Status_Int_temp == 0) {
				Action_Left_Hand_Button ();
				Debug.Log("Hand Check 1");
			}
		}
	}
	
	/* Score Board Screen */
	public void Action_Score_Back_Button (){
		// The Facebook path passes through here with isTemp set, and that pass skips the home
		// alert.
		if (!isTemp) {
			ShowHomeAlert ();
		}
		Sound_Manager_Script.Instance.Btn_Sound ();
		Screen_ID_Manager.Active_Screen (0);
		UI_Cam.transform.position = Start_Screen_Target.transform.position;
	}
	
	/* Game Paused Screen */
	public void Action_Resume_Button (){
		Sound_Manager_Script.Instance.Btn_Sound ();
		// The 0.2 s delay lets the button sound start before this screen's object is switched off.
		Invoke ("Game_Resume_Fun", 0.2f);
	}
	public void Game_Resume_Fun (){
		is_Restart_Flag = false;
		// Id 8 marks the race. Clearing is_Restart_Flag keeps the car and pickups where they were.
		Screen_ID_Manager.Active_Screen (8);
		Speed_Manager_Script_Obj.SetActive (true);
		Race_UI_Cam.gameObject.SetActive (true);
		Main_Cam.gameObject.SetActive (true);
		UI_Cam.gameObject.SetActive (false);
		UI_Manager_Script_Obj.SetActive (false);
		Race_UI_Cam_Script_Obj.SetActive (true);
		AI_Car_Empty.SetActive (true);
		Race_UI_Manager_Script.isPause = false;

		Sound_Manager_Script.Instance.Stop_Main_Screen_BG_Sound();
		Sound_Manager_Script.Instance.Car_Sound();
	}
	/* Pause Menu End */
	
	/* Game Over Screen */
	//Restart Game Button
	public void Action_Restart_Game_Button (){
		Sound_Manager_Script.Instance.Btn_Sound ();
		// Only the restart flag is set, so OnOKClicked takes the Restart_Game branch.
		isRestart_Flag = true;
		isReplay_Flag = false;
		OnOKClicked();
	}
	public void Restart_Game (){
		Race_UI_Manager_Script.isPause = false;
		isRepaire = false;
		is_Restart_Flag = true;
		AI_Car_Empty.SetActive (true);
		// Restart_Game sets is_Restart_Flag before calling Race_Screen_Setup, so the full reset
		// always runs. It also clears pause and any repair state.
		Race_Screen_Setup ();
		Fake_Fog.SetActive(false);
		Sound_Manager_Script.Instance.Stop_Main_Screen_BG_Sound();
	}
	
	
	//Game Menu Button
	public void Action_Menu_Button (){
		ShowHomeAlert();
		AIS_More_Button.transform.position = More_Start_Pos.position;
		Sound_Manager_Script.Instance.Btn_Sound ();
		Race_UI_Manager_Script.isPause = false;
		Screen_ID_Manager.Active_Screen (0);
		// Leaving to the menu sets the restart flag so that the next Play starts a clean race.
		is_Restart_Flag = true;
		UI_Cam.transform.position = Start_Screen_Target.transform.position;
	}
	
	
	//Achievements Back Button
	public void Action_Achievements_Back_Button (){
		ShowHomeAlert();
		Sound_Manager_Script.Instance.Btn_Sound ();
		Screen_ID_Manager.Active_Screen (0);
		UI_Cam.transform.position = Start_Screen_Target.transform.position;
	}
	
	/* Repair Button Pressed */
	public void Action_Repair_Button (){
		Sound_Manager_Script.Instance.Btn_Sound ();
		Repair_Continue_Screen.SetActive (true);
	}
	public void Action_Repair_Continue_No_Button (){
		Sound_Manager_Script.Instance.Btn_Sound ();
		Repair_Continue_Screen.SetActive (false);
	}
	public void Action_Repair_Continue_Yes_Button (){
		Sound_Manager_Script.Instance.Btn_Sound ();
		Repair_Continue_Screen.SetActive (false);
		Invoke ("Repair_Check", 0.2f);
	}
	public void Repair_Check (){
		// Player_Car_Y is filled with per-car heights for indices 0 to 4.
		Player_Car_Y[0] = 1.25f;
		Player_Car_Y[1] = 1.5f;
		Player_Car_Y[2] = 1.5f;
		Player_Car_Y[3] = 1.35f;
		Player_Car_Y[4] = 1.9f;
		PlayerPrefsX.GetInt ("Avail_Coin", out temp_avail_coin);
		// On success, the AI is set up, 250 coins and the current Coin_Manager_Script.coin_counter
		// are taken from the stored Avail_Coin, and the race continues without a reset. For
		// example, 400 stored with a counter of 30 leaves 120. Otherwise the repair alert opens.
		if (temp_avail_coin > car_repaire_cost) {
			
			AI_Manager.Instance.AI_Setup();
			
			temp_avail_coin -= car_repaire_cost;
			
			temp_avail_coin -= Coin_Manager_Script.coin_counter;
			PlayerPrefsX.SetInt ("Avail_Coin", temp_avail_coin);
			PlayerPrefsX.Save ();
			is_Restart_Flag = false;
			isRepaire = true;
			Screen_ID_Manager.Active_Screen (8);
			
			// The race resumes through the track manager's repair routine and an AI move-ahead,
			// not through Race_Screen_Setup, so the player's position is kept.
			Track_Manager_Script.Track_Manager_Script_Instance.Repair_Tool_Fun ();
			AI_Manager.Instance.AI_Move_Ahead();
			Fake_Fog.SetActive (false);
			Sound_Manager_Script.Instance.Stop_Main_Screen_BG_Sound();
			Sound_Manager_Script.Instance.Car_Sound();
		} else {
			Repair_Alert_Screen.SetActive (true);
		}
	}
	public void Action_Get_Repair_More_Yes_Button (){
		Sound_Manager_Script.Instance.Btn_Sound ();
		// Going to the shop from the repair alert ends the current race, so the restart flag is
		// set for the next Play.
		is_Restart_Flag = true;
		Screen_ID_Manager.Active_Screen (7);
		UI_Cam.transform.position = Shop_Screen_Target.transform.position;
		Repair_Alert_Screen.SetActive (false);
	}
	public void Action_Get_Repair_More_No_Button (){
		Sound_Manager_Script.Instance.Btn_Sound ();
		Repair_Alert_Screen.SetActive (false);
	}
	
	
	/* Replay Button On Game Over Screen */
	public void Action_Replay_Button (){
		Sound_Manager_Script.Instance.Btn_Sound ();
		// Only the replay flag is set, so OnOKClicked takes the Replay_Game branch.
		isRestart_Flag = false;
		isReplay_Flag = true;
		OnOKClicked();
	}
	public void Replay_Game (){
		Debug.Log ("Replay Game...!");
		Sound_Manager_Script.Instance.Btn_Sound ();
		isRepaire = false;
		// Replay_Game always resets, like Restart_Game, but it does not touch the pause flag or
		// AI_Car_Empty.
		is_Restart_Flag = true;
		Fake_Fog.SetActive(false);
		Race_Screen_Setup ();
		Sound_Manager_Script.Instance.Stop_Main_Screen_BG_Sound();
	}
	
	
	/* Main Menu On Game Over Screen */
	public void Action_Game_Over_Menu_Button (){
		ShowHomeAlert();
		AIS_More_Button.transform.position = More_Start_Pos.position;
		Sound_Manager_Script.Instance.Btn_Sound ();
		is_Restart_Flag = true;
		Screen_ID_Manager.Active_Screen (0);
		UI_Cam.transform.position = Start_Screen_Target.transform.position;
	}
	//# Get More Shop button
	public void Action_Game_Over_Shop_Button (){
		Sound_Manager_Script.Instance.Btn_Sound ();
		// Screen id 7 is the shop. Its back action in AndroidHardwareBack and
		// Action_Shop_Back_Button returns to car selection, id 1, not to game over.
		is_Restart_Flag = true;
		Screen_ID_Manager.Active_Screen (7);
		UI_Cam.transform.position = Shop_Screen_Target.transform.position;
	}
	
	
	//Coin Addition Via Empty Space
	public void Action_Car_Selection_Coin_Button (){
		Sound_Manager_Script.Instance.Btn_Sound ();
		Screen_ID_Manager.Active_Screen (7);
		UI_Cam.transform.position = Shop_Screen_Target.transform.position;
	}
	public void Action_Shop_Back_Button (){
		Sound_Manager_Script.Instance.Btn_Sound ();
		Screen_ID_Manager.Active_Screen (1);
		UI_Cam.transform.position = Car_Selection_Screen_Target.transform.position;
	}
	/* All Method For Inside Game Play */
	public void Race_Screen_Setup (){
		// The track is regenerated on every call. The car, coin and AI reset in the block below
		// runs only when is_Restart_Flag is set.
		Screen_ID_Manager.Active_Screen (8);
		Main_Cam.gameObject.SetActive (true);
		Race_UI_Cam.gameObject.SetActive (true);
		Track_Manager_Script.Track_Manager_Script_Instance.Random_Track_Generation_Method ();
		if (is_Restart_Flag) {
			Game_Coin_Counter_Text.text = "0";
			// The player car is made kinematic and placed at local (0, 1.9, -10) with no rotation,
			// so physics cannot move it during the reset.
			Car_Play_Area [car_number_final].GetComponent<Rigidbody> ().isKinematic = true;
			Car_Play_Area [car_number_final].localPosition = new Vector3 (0f, 1.9f, -10f);
			Car_Play_Area [car_number_final].rotation = Quaternion.Euler (0, 0, 0);

			int stright_Child = Stright_Coin.transform.childCount;
			int curve_Child = Curve_Coin.transform.childCount;
			Stright_Coin.transform.position = Vector3.zero;
			Curve_Coin.transform.localPosition = Vector3.zero;

			// Curve coins are direct children of Curve_Coin, while straight coins sit one level
			// deeper, under each child of Stright_Coin. Both are re-enabled so coins collected in
			// the last race come back.
			for (int i = 0; i < curve_Child; i++) {
				Transform curveChild = Curve_Coin.transform.GetChild (i);
				curveChild.gameObject.SetActive (true);
			}
			for (int i = 0; i < stright_Child; i++) {
				Transform stChild = Stright_Coin.transform.GetChild (i);
				for (int j = 0; j < stChild.childCount; j++) {
					stChild.GetChild (j).gameObject.SetActive (true);
				}
			}
			// AI_Car and AI_Car_Pos are matched by index, so AI_Car_Pos needs at least as many
			// entries as AI_Car. Each AI car gets a trigger collider with gravity off.
			for (int i = 0 ; i< AI_Car.Length ; i++) {
				AI_Car[i].position = AI_Car_Pos[i].position;
				AI_Car[i].transform.localEulerAngles = Vector3.zero;
				AI_Car[i].GetComponent<Collider>().isTrigger = true;
				AI_Car[i].GetComponent<Rigidbody>().useGravity = false;
			}
			Game_Coin_Counter_Text.text = "0";
			Score_Manager.final_score = 0;
			
		}
		UI_Cam.gameObject.SetActive (false);
		Speed_Manager_Script_Obj.SetActive (true);
		Race_UI_Cam_Script_Obj.SetActive (true);
		UI_Manager_Script_Obj.SetActive (false);
		Coin_Manager_Script.Instance.isMagnet_Effect = false;
		Coin_Manager_Script.Instance.Get_Coin_Position ();
		Coin_Manager_Script.Instance.Random_Coin_Generation ();
		// A fresh race stores the chosen car's lives, Life_Counter + 1, for Check_Life and shows
		// that many life icons.
		Race_UI_Manager_Script.Car_Life_Counter = Life_Counter + 1;
		PlayerPrefsX.SetInt ("Car_Life_Prefs", Race_UI_Manager_Script.Car_Life_Counter);
		PlayerPrefsX.Save ();
		for (int i = 0; i < Track_Manager_Script.Track_Manager_Script_Instance.Life_On.Length; i++) {
			// Icons whose index is below the life count are shown. For example, car 4 has
			// Life_Counter 2, so the count is 3 and icons 0 to 2 are lit.
			Track_Manager_Script.Track_Manager_Script_Instance.Life_On [i].GetComponent<Renderer> ().enabled = i < Race_UI_Manager_Script.Car_Life_Counter;
		}
	}
	private void Coin_Addition (int add_coins){
		// When no Avail_Coin key exists, the amount and Coin_Manager_Script.coin_counter are added
		// to the in-memory total, which is then saved. When the key exists, only add_coins is
		// added to the stored value.
		if (!PlayerPrefs.HasKey ("Avail_Coin")) {
			Score_Manager.Instance.Available_Coin += add_coins;
			Score_Manager.Instance.Available_Coin += Coin_Manager_Script.coin_counter;
			PlayerPrefsX.SetInt ("Avail_Coin", Score_Manager.Instance.Available_Coin);
			PlayerPrefsX.Save ();
		} else {
			PlayerPrefsX.GetInt ("Avail_Coin", out Score_Manager.Instance.Temp_Available_coin);
			Score_Manager.Instance.Temp_Available_coin += add_coins;
			Score_Manager.Instance.Available_Coin = Score_Manager.Instance.Temp_Available_coin;
			PlayerPrefsX.SetInt ("Avail_Coin", Score_Manager.Instance.Available_Coin);
			PlayerPrefsX.Save ();
		}
		Car_Selection_Coins.text = Score_Manager.Instance.Total_Coin ().ToString ();
	}
	private void Coin_Subtraction (int subtract_coins){
		// The stored Avail_Coin is read, reduced and written back, and the in-memory total is set
		// to match. The label then shows Total_Coin.
		PlayerPrefsX.GetInt ("Avail_Coin", out Score_Manager.Instance.Temp_Available_coin);
		Score_Manager.Instance.Temp_Available_coin -= subtract_coins;
		Score_Manager.Instance.Available_Coin = Score_Manager.Instance.Temp_Available_coin;
		PlayerPrefsX.SetInt ("Avail_Coin", Score_Manager.Instance.Available_Coin);
		PlayerPrefsX.Save ();
		Car_Selection_Coins.text = Score_Manager.Instance.Total_Coin ().ToString ();
	}
	public void Action_Item_1_Buy_Button (){
		Sound_Manager_Script.Instance.Btn_Sound ();
		// Fog costs 100 and needs Total_Coin of at least 100. The count grows from the saved value
		// when one exists, and otherwise from the Fog_Counter field.
		if(Score_Manager.Instance.Total_Coin () > 99){
		if (PlayerPrefs.HasKey ("Fog_Counter_Prefs")) {
			PlayerPrefsX.GetInt ("Fog_Counter_Prefs", out Fog_Counter_temp);
			Fog_Counter = Fog_Counter_temp + 1;
			Fog_Counter_Text.text = Fog_Counter.ToString();
			Coin_Subtraction (100);
			PlayerPrefsX.SetInt ("Fog_Counter_Prefs", Fog_Counter);
			PlayerPrefsX.Save ();
		} else if (!PlayerPrefs.HasKey ("Fog_Counter_Prefs")) {
			Fog_Counter += 1;
			Fog_Counter_Text.text = Fog_Counter.ToString();
			Coin_Subtraction (100);
			PlayerPrefsX.SetInt ("Fog_Counter_Prefs", Fog_Counter);
			PlayerPrefsX.Save ();
		}
		}else{
			Alert_Screen.SetActive (true);
		}
	}
	public void Action_Item_2_Buy_Button (){
		Sound_Manager_Script.Instance.Btn_Sound ();
		// Protect costs 150 and needs at least 150 coins. It follows the same saved-key rule as
		// fog.
		if(Score_Manager.Instance.Total_Coin () > 149){
			if (PlayerPrefs.HasKey ("Protect_Counter_Prefs")) {
				PlayerPrefsX.GetInt ("Protect_Counter_Prefs", out Protect_Counter_temp);
				Protect_Counter = Protect_Counter_temp + 1;
				Protect_Counter_Text.text = Protect_Counter.ToString();
				Coin_Subtraction (150);
				PlayerPrefsX.SetInt ("Protect_Counter_Prefs", Protect_Counter);
				PlayerPrefsX.Save ();
			} else if (!PlayerPrefs.HasKey ("Protect_Counter_Prefs")) {
				Protect_Counter += 1;
				Protect_Counter_Text.text = Protect_Counter.ToString();
				Coin_Subtraction (150);
				PlayerPrefsX.SetInt ("Protect_Counter_Prefs", Protect_Counter);
				PlayerPrefsX.Save ();
			}
		}else{
			Alert_Screen.SetActive (true);
		}
	}
	public void Action_Item_3_Buy_Button (){
		Sound_Manager_Script.Instance.Btn_Sound ();
		// Repair costs 2500 and needs at least 2500 coins. It follows the same saved-key rule as
		// the other items.
		if(Score_Manager.Instance.Total_Coin () > 2499){
		if (PlayerPrefs.HasKey ("Repair_Counter_Prefs")) {	
			PlayerPrefsX.GetInt ("Repair_Counter_Prefs", out Repair_Counter_temp);
			Repair_Counter = Repair_Counter_temp + 1;
			Repair_Counter_Text.text = Repair_Counter.ToString();
			Coin_Subtraction (2500);
			PlayerPrefsX.SetInt ("Repair_Counter_Prefs", Repair_Counter);
			PlayerPrefsX.Save ();
		} else if (!PlayerPrefs.HasKey ("Repair_Counter_Prefs")) {
			Repair_Counter += 1;
			Repair_Counter_Text.text = Repair_Counter.ToString();
			Coin_Subtraction (2500);
			PlayerPrefsX.SetInt ("Repair_Counter_Prefs", Repair_Counter);
			PlayerPrefsX.Save ();
		}
		}else{
			Alert_Screen.SetActive (true);
		}
	}
	public void Action_Get_More_Yes_Button (){
		Sound_Manager_Script.Instance.Btn_Sound ();
		Alert_Screen.SetActive (false);
		Screen_ID_Manager.Active_Screen (7);
		UI_Cam.transform.position = Shop_Screen_Target.transform.position;
	}
	public void Action_Get_More_No_Button (){
		Sound_Manager_Script.Instance.Btn_Sound ();
		Alert_Screen.SetActive (false);
	}
	public void FullAdShow(){
	}
	public void LoadInterstisialAd (){
		Debug.Log ("Ad Loaded");
	}
	public void Action_FB_Button(){
		// isTemp lets this method open the score screen, which refreshes the scores, and return
		// home at once without showing the home alert.
		isTemp = true;
		Sound_Manager_Script.Instance.Btn_Sound ();
		Action_Score_Button ();
		Action_Score_Back_Button ();
		isTemp = false;
	}
}
