/*
 * Runs one race in a track scene. Start turns on the chosen track layout, moves the selected car
 * group to that layout's start points, sets player and AI speeds and AI waypoints, and connects
 * the dashboard, mobile buttons and minimap arrows to the chosen car. It then runs a light
 * countdown that sets GlobalData.isStart at the green light. Update waits for GlobalData.isFinish,
 * which is set outside this class, and then shows the result canvas, unlocks progress and starts
 * the coin reward or penalty animations. Pause, continue and the navigation buttons share state
 * through GlobalData, the PlayerPrefs keys "Coins", "SelectLap" and "AllStars", and the
 * FirstScene, SoundScripts and AllAdsScript singletons.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System.Collections.Generic;
using GoogleMobileAds.Api;

/// <summary>
/// Most per-car data comes in five parallel fields or lists numbered 01 to 05, one for each value
/// of GlobalData.iCarNo from 1 to 5; only the set matching the current car number is touched.
/// </summary>
public class PlaySceneController : MonoBehaviour {

	public GameObject CS_WinPopup,CS_LosePopup;

	public Image W_L_Img;

	public Sprite Win_img,Lose_img;

	public Text CS_RM_CoinText,CS_RM_CoinTextShadow,CS_LP_CoinText,CS_LP_CoinTextShadow;

	public Text CS_StoreText,CS_RM_CoinTextTemp;

	public Text CS_StarMainText;

	public List<Text> CS_NoCount = new List<Text>();

	public List<Text> CS_Names = new List<Text>();

	public List<Image> CS_Icons = new List<Image>();

	public List<Sprite> CS_IconSprites = new List<Sprite>();

	public List<Text> CS_Times = new List<Text>();

	public List<Image> CS_RankBG = new List<Image>();

	public List<GameObject> TrackSelect = new List<GameObject>();

	public List<Material> MSkybox = new List<Material>();

	public Button NextBtn;

	public Image GP_StarsImg;
	public List<Sprite> LevelStarSprites = new List<Sprite>();

	/// <summary>
	/// The children of each of these transforms are paired by index with MapPoint entries, so child
	/// i drives minimap arrow i.
	/// </summary>
	public Transform Car01Main,Car02Main,Car03Main,Car04Main,Car05Main;

	/// <summary>
	/// Each arrow's Cars target is set in Start, so the list should not be longer than the child
	/// count of the selected Car0xMain transform.
	/// </summary>
	public List<MiniMapCarsArrow> MapPoint = new List<MiniMapCarsArrow>();

	public Sprite CS_RankBGOrange,CS_RankBGWhite;
	/// <summary>
	/// Return time in seconds for the iTween move in MoveXYPosFunc; it is used with AllEaseType.
	/// </summary>
	float ItweenTime = 0.75f;
	iTween.EaseType AllEaseType = iTween.EaseType.easeOutExpo;

	bool runTimer = true;
	int min,sec;
	/// <summary>
	/// Only the controller matching GlobalData.iCarNo gets its maxspeed set and is wired to the
	/// dashboard and mobile buttons.
	/// </summary>
	public RCC_CarControllerV3 PlayerCar01,PlayerCar02,PlayerCar03,PlayerCar04,PlayerCar05;
	public Rigidbody PlayerCarRigidBody01,PlayerCarRigidBody02,PlayerCarRigidBody03,PlayerCarRigidBody04,PlayerCarRigidBody05;
	/// <summary>
	/// Set in Start after the track and speed setup, so it is null until this component's Start has
	/// run.
	/// </summary>
	public static PlaySceneController Instance;
	public GameObject CanvasPause,CanvasComplete,StartLightBG;
	public Text txtCompletePosition;
	public Text CS_PositionTxtST;
	public Text txtTakenTime;
	/// <summary>
	/// Indexed by iCarNo - 1. Each child of an entry is one car that Start moves onto the matching
	/// start point of the active layout.
	/// </summary>
	public List<GameObject> MainCarsObjs = new List<GameObject>();
	/// <summary>
	/// Suffix labels for finishing places, indexed by iposition - 1, so it needs one entry for
	/// every possible finishing place.
	/// </summary>
	public List<string> RankNoLastString = new List<string>();


	public Image StartLight01;
	public Image StartLight02;
	public Image StartLight03;
	public Sprite Light_Gray;
	public Sprite Light_Green;
	public Sprite Light_Red;
	public RCC_DashboardInputs RCC_DashboardInputsIn;
	public RCC_MobileButtons RCC_MobileButtonsIn;

	public Text GP_P_RankNoText;
	public List<Text> GP_TMPRankNameList = new List<Text>();
	public List<Text> GP_TMPRankTextList = new List<Text>();
	public List<Image> GP_RankBGList = new List<Image>();

	public Sprite OtherSprite,PlayerSprite;
	public Color SelectColor,DeselectColor;
	public Text GP_Times;
	int PlayerRankNoVal;
    public List<GameObject> AllBoosterObjs = new List<GameObject>();
    /// <summary>
    /// Turns every booster object back on. It is called at the end of Start so a reloaded race
    /// begins with all boosters present.
    /// </summary>
    public void ResetAllBoostObjsFunc()
    {
        for (int i = 0; i < AllBoosterObjs.Count; i++)
        {
            AllBoosterObjs[i].SetActive(true);
        }
    }

	public List<RCC_CarControllerV3> MuteCars01Sounds = new List<RCC_CarControllerV3>();
	public List<RCC_CarControllerV3> MuteCars02Sounds = new List<RCC_CarControllerV3>();
	public List<RCC_CarControllerV3> MuteCars03Sounds = new List<RCC_CarControllerV3>();
	public List<RCC_CarControllerV3> MuteCars04Sounds = new List<RCC_CarControllerV3>();
	public List<RCC_CarControllerV3> MuteCars05Sounds = new List<RCC_CarControllerV3>();

	/// <summary>
	/// Mutes the engine sound of each controller in the list for the current car number; the other
	/// four lists are left alone.
	/// </summary>
	public void StopCarSoundsFunc(){
		if(GlobalData.iCarNo==1){
			for (int i = 0; i < MuteCars01Sounds.Count; i++) {
				MuteCars01Sounds[i].MuteEngineSound ();
			}
		}
		if(GlobalData.iCarNo==2){
			for (int i = 0; i < MuteCars02Sounds.Count; i++) {
				MuteCars02Sounds[i].MuteEngineSound ();
			}
		}
		if(GlobalData.iCarNo==3){
			for (int i = 0; i < MuteCars03Sounds.Count; i++) {
				MuteCars03Sounds[i].MuteEngineSound ();
			}
		}
		if(GlobalData.iCarNo==4){
			for (int i = 0; i < MuteCars04Sounds.Count; i++) {
				MuteCars04Sounds[i].MuteEngineSound ();
			}
		}
		if(GlobalData.iCarNo==5){
			for (int i = 0; i < MuteCars05Sounds.Count; i++) {
				MuteCars05Sounds[i].MuteEngineSound ();
			}
		}
	}
	/// <summary>
	/// AI opponents for each car group. Start gives them half the player's top speed and the active
	/// layout's waypoints.
	/// </summary>
	public List<RCC_AICarController> OtherAllPlayer01 = new List<RCC_AICarController>();
	public List<RCC_AICarController> OtherAllPlayer02 = new List<RCC_AICarController>();
	public List<RCC_AICarController> OtherAllPlayer03 = new List<RCC_AICarController>();
	public List<RCC_AICarController> OtherAllPlayer04 = new List<RCC_AICarController>();
	public List<RCC_AICarController> OtherAllPlayer05 = new List<RCC_AICarController>();
	/// <summary>
	/// Rigidbodies frozen by OnPause and released by OnContinue, together with the player's
	/// rigidbody of the same number.
	/// </summary>
	public List<Rigidbody> OtherAllPlayerRigidBody01 = new List<Rigidbody>();
	public List<Rigidbody> OtherAllPlayerRigidBody02 = new List<Rigidbody>();
	public List<Rigidbody> OtherAllPlayerRigidBody03 = new List<Rigidbody>();
	public List<Rigidbody> OtherAllPlayerRigidBody04 = new List<Rigidbody>();
	public List<Rigidbody> OtherAllPlayerRigidBody05 = new List<Rigidbody>();
	public List<string> AllPlayersNamesStore = new List<string>();
	/// <summary>
	/// Track layouts indexed by iLevelNo - 1. Child 0 of a layout holds the start points in car
	/// order, and child 1 carries the RCC_AIWaypointsContainer.
	/// </summary>
	public List<GameObject> LapLevelSelect = new List<GameObject>();
	void Start () {
        print(GlobalData.iLevelNo);
		// iLevelNo is 1-based, so level 1 activates element 0.
		LapLevelSelect[GlobalData.iLevelNo-1].SetActive (true);
		// Car i of the selected group takes the position and rotation of start point i, so child 0
		// of the layout needs at least as many children as the car group.
		for (int i = 0; i < MainCarsObjs[GlobalData.iCarNo-1].transform.childCount; i++) {
			MainCarsObjs [GlobalData.iCarNo - 1].transform.GetChild (i).transform.position = LapLevelSelect [GlobalData.iLevelNo - 1].transform.GetChild (0).transform.GetChild (i).transform.position;
			MainCarsObjs [GlobalData.iCarNo - 1].transform.GetChild (i).transform.eulerAngles = LapLevelSelect [GlobalData.iLevelNo - 1].transform.GetChild (0).transform.GetChild (i).transform.eulerAngles;
		}
		// maxspeed
		if (GlobalData.iCarNo == 1) {
			// The player gets the full top speed for this car number and each AI gets half of it;
			// for example, a top speed of 200 gives the AI cars 100.
			PlayerCar01.maxspeed = FirstScene.Instance.CarTopSpeed [GlobalData.iCarNo - 1];
			for (int i = 0; i < OtherAllPlayer01.Count; i++) {
				OtherAllPlayer01[i].maximumSpeed = FirstScene.Instance.CarTopSpeed [GlobalData.iCarNo - 1] / 2.0f;
				// The AI cars follow the waypoints of the same layout that was just activated, so
				// cars and path always come from one level.
				OtherAllPlayer01[i].waypointsContainer = LapLevelSelect [GlobalData.iLevelNo - 1].transform.GetChild (1).transform.GetComponent<RCC_AIWaypointsContainer> ();
			}
		}else if (GlobalData.iCarNo == 2) {
			PlayerCar02.maxspeed = FirstScene.Instance.CarTopSpeed [GlobalData.iCarNo - 1];
			for (int i = 0; i < OtherAllPlayer02.Count; i++) {
				OtherAllPlayer02[i].maximumSpeed = FirstScene.Instance.CarTopSpeed [GlobalData.iCarNo - 1] / 2.0f;
				OtherAllPlayer02[i].waypointsContainer = LapLevelSelect [GlobalData.iLevelNo - 1].transform.GetChild (1).transform.GetComponent<RCC_AIWaypointsContainer> ();
			}

		}else if (GlobalData.iCarNo == 3) {
			PlayerCar03.maxspeed = FirstScene.Instance.CarTopSpeed [GlobalData.iCarNo - 1];
			for (int i = 0; i < OtherAllPlayer03.Count; i++) {
				OtherAllPlayer03[i].maximumSpeed = FirstScene.Instance.CarTopSpeed [GlobalData.iCarNo - 1] / 2.0f;
				OtherAllPlayer03[i].waypointsContainer = LapLevelSelect [GlobalData.iLevelNo - 1].transform.GetChild (1).transform.GetComponent<RCC_AIWaypointsContainer> ();
			}

		}else if (GlobalData.iCarNo == 4) {
			PlayerCar04.maxspeed = FirstScene.Instance.CarTopSpeed [GlobalData.iCarNo - 1];
			for (int i = 0; i < OtherAllPlayer04.Count; i++) {
				OtherAllPlayer04[i].maximumSpeed = FirstScene.Instance.CarTopSpeed [GlobalData.iCarNo - 1] / 2.0f;
				OtherAllPlayer04[i].waypointsContainer = LapLevelSelect [GlobalData.iLevelNo - 1].transform.GetChild (1).transform.GetComponent<RCC_AIWaypointsContainer> ();
			}

		}else if (GlobalData.iCarNo == 5) {
			PlayerCar05.maxspeed = FirstScene.Instance.CarTopSpeed [GlobalData.iCarNo - 1];
			for (int i = 0; i < OtherAllPlayer05.Count; i++) {
				OtherAllPlayer05[i].maximumSpeed = FirstScene.Instance.CarTopSpeed [GlobalData.iCarNo - 1] / 2.0f;
				OtherAllPlayer05[i].waypointsContainer = LapLevelSelect [GlobalData.iLevelNo - 1].transform.GetChild (1).transform.GetComponent<RCC_AIWaypointsContainer> ();
			}

		}
		Instance = this;
		// The ad shows only on arrival from the level screen, and the flag is cleared so later
		// code reading LastSceneName does not see that value again.
		if(GlobalData.LastSceneName=="LevelScreen"){
			GlobalData.LastSceneName = string.Empty;
			AllAdsScript.Instance.ShowAllAdsFunc (AdPosition.Top, true,false,false,false,false,false);
		}
		if(GlobalData.iCarNo==1){
			RCC_DashboardInputsIn.currentCarController = PlayerCar01;
			// Slot 0 of the mobile buttons is overwritten, so the touch controls drive the
			// selected player car.
			RCC_MobileButtonsIn.carControllers [0] = PlayerCar01;	
			// Each minimap arrow follows the child with the same index in the selected car group.
			for(int i=0;i<MapPoint.Count;i++){
				MapPoint [i].Cars = Car01Main.GetChild (i).transform;
			}
		}else if(GlobalData.iCarNo==2){
			RCC_DashboardInputsIn.currentCarController = PlayerCar02;
			RCC_MobileButtonsIn.carControllers [0] = PlayerCar02;	
			for(int i=0;i<MapPoint.Count;i++){
				MapPoint [i].Cars = Car02Main.GetChild (i).transform;
			}
		}else if(GlobalData.iCarNo==3){
			RCC_DashboardInputsIn.currentCarController = PlayerCar03;
			RCC_MobileButtonsIn.carControllers [0] = PlayerCar03;	
			for(int i=0;i<MapPoint.Count;i++){
				MapPoint [i].Cars = Car03Main.GetChild (i).transform;
			}
		}else if(GlobalData.iCarNo==4){
			RCC_DashboardInputsIn.currentCarController = PlayerCar04;
			RCC_MobileButtonsIn.carControllers [0] = PlayerCar04;	
			for(int i=0;i<MapPoint.Count;i++){
				MapPoint [i].Cars = Car04Main.GetChild (i).transform;
			}
		}else if(GlobalData.iCarNo==5){
			RCC_DashboardInputsIn.currentCarController = PlayerCar05;
			RCC_MobileButtonsIn.carControllers [0] = PlayerCar05;
			for(int i=0;i<MapPoint.Count;i++){
				MapPoint [i].Cars = Car05Main.GetChild (i).transform;
			}
		}
		// Resets the race flags. isStart stays false until GameStartFunc reaches the green light.
		GlobalData.iGameOver = false;
		GlobalData.iGamePause = false;
		GlobalData.isStart = false;
		// Only the group for the current car number is activated. The other groups are not
		// deactivated here, so they keep whatever active state the scene gives them.
		for (int i = 0; i < MainCarsObjs.Count; i++) {
			if (i + 1 == GlobalData.iCarNo) {
				MainCarsObjs [i].SetActive (true);
			}
		}
		CanvasPause.SetActive (false);
		CanvasComplete.SetActive (false);
		// The loading screen is hidden only after layout, speeds and inputs are configured.
		FirstScene.Instance.VisibleOffLoadingScreen ();
		StartCoroutine (GameStartFunc ());
		ResetAllBoostObjsFunc ();
	}
	public void OnReset(){
		// Delegates to the LewisHamilton singleton; this class keeps no reset state of its own.
		LewisHamilton.Instance.OnResetCar ();
	}
	/// <summary>
	/// Shows the countdown in one-second steps: all gray, then red lights added one by one with a
	/// blink sound, then all green with the go sound at about four seconds. isStart is set at that
	/// same moment.
	/// </summary>
	IEnumerator GameStartFunc(){
		StartLight01.sprite = Light_Gray;
		StartLight02.sprite = Light_Gray;
		StartLight03.sprite = Light_Gray;
		yield return new WaitForSeconds (1.0f);
		StartLight01.sprite = Light_Red;
		StartLight02.sprite = Light_Gray;
		StartLight03.sprite = Light_Gray;
		SoundScripts.Instance.PlaySounds (SoundScripts.Instance.StartBlink);
		yield return new WaitForSeconds (1.0f);
		StartLight01.sprite = Light_Red;
		StartLight02.sprite = Light_Red;
		StartLight03.sprite = Light_Gray;
		SoundScripts.Instance.PlaySounds (SoundScripts.Instance.StartBlink);
		yield return new WaitForSeconds (1.0f);
		StartLight01.sprite = Light_Red;
		StartLight02.sprite = Light_Red;
		StartLight03.sprite = Light_Red;
		SoundScripts.Instance.PlaySounds (SoundScripts.Instance.StartBlink);
		yield return new WaitForSeconds (1.0f);
		StartLight01.sprite = Light_Green;
		StartLight02.sprite = Light_Green;
		StartLight03.sprite = Light_Green;
		SoundScripts.Instance.PlaySounds (SoundScripts.Instance.StartGo);
		GlobalData.isStart = true;
		// The gameplay music fades in and the menu music fades out only when AllScreenStr is
		// "GamePlay". The string is then cleared, so the swap runs once per value set.
		if(SoundScripts.Instance.AllScreenStr=="GamePlay"){
			SoundScripts.Instance.AllScreenStr = string.Empty;
			SoundScripts.Instance.PlayBGSounds (SoundScripts.Instance.GamePlay);
			SoundScripts.Instance.AudioIncressFunc (SoundScripts.Instance.GamePlay,1.0f,1.0f);
			SoundScripts.Instance.AudioDecressFunc (SoundScripts.Instance.MainMenu,0.0f,1.0f);
		}
		// The light panel stays visible one more second after green before it is hidden.
		yield return new WaitForSeconds (1.0f);
		StartLightBG.SetActive (false);
	}
	/// <summary>
	/// Despite its name, this lowers alpha by Time.deltaTime * Speed each frame until it is at or
	/// below AlphaVal. For example, Speed 2 takes alpha from 1 to 0 in about half a second. An
	/// Image takes priority over a Text; if both are null it just waits one frame.
	/// </summary>
	IEnumerator FadeInImage(Image ImgObj,Text ImgText,float AlphaVal,float Speed){
		if (ImgObj) {
			while (ImgObj.color.a > AlphaVal) {
				ImgObj.color = new Color (ImgObj.color.r, ImgObj.color.g, ImgObj.color.b, ImgObj.color.a - (Time.deltaTime * Speed));
				yield return null;
			}
		} else if (ImgText) {
			while (ImgText.color.a > AlphaVal) {
				ImgText.color = new Color (ImgText.color.r, ImgText.color.g, ImgText.color.b, ImgText.color.a - (Time.deltaTime * Speed));
				yield return null;
			}
		}
		yield return null;
	}

	/// <summary>
	/// Mirror of FadeInImage: it raises alpha each frame until it reaches AlphaVal, so the last
	/// step can overshoot the target by up to one frame's increment.
	/// </summary>
	IEnumerator FadeOutImage(Image ImgObj,Text ImgText,float AlphaVal,float Speed){
		if (ImgObj) {
			while (ImgObj.color.a < AlphaVal) {
				ImgObj.color = new Color (ImgObj.color.r, ImgObj.color.g, ImgObj.color.b, ImgObj.color.a + (Time.deltaTime * Speed));
				yield return null;
			}
		}else if (ImgText) {
			while (ImgText.color.a < AlphaVal) {
				ImgText.color = new Color (ImgText.color.r, ImgText.color.g, ImgText.color.b, ImgText.color.a + (Time.deltaTime * Speed));
				yield return null;
			}
		}
		yield return null;
	}
	/// <summary>
	/// Xpos and Ypos act only as nonzero switches. The object jumps by DistanceX and DistanceY on
	/// the enabled axes, has its scale reset, and after TimeVal seconds tweens back to the x and y
	/// it had on entry.
	/// </summary>
	IEnumerator MoveXYPosFunc(GameObject MoveObj,float Xpos,float Ypos,float DistanceX,float DistanceY,float TimeVal){
		float currposX = MoveObj.transform.position.x;
		float currposY = MoveObj.transform.position.y;
		if (Xpos != 0.0f) {
			MoveObj.transform.position = new Vector3 (MoveObj.transform.position.x + DistanceX, MoveObj.transform.position.y, MoveObj.transform.position.z);
		}
		if (Ypos != 0.0f) {
			MoveObj.transform.position = new Vector3 (MoveObj.transform.position.x, MoveObj.transform.position.y + DistanceY, MoveObj.transform.position.z);
		}
		MoveObj.transform.localScale = Vector3.one;
		yield return new WaitForSeconds (TimeVal);
		iTween.MoveTo(MoveObj,iTween.Hash ("x",currposX,"y",currposY,"time",ItweenTime,"easetype",AllEaseType));
	}

	public 	void ChangeSkybox(int No){
		// No indexes MSkybox directly, and _Rotation is set on the material that is now the active
		// skybox.
		RenderSettings.skybox = MSkybox[No];
		RenderSettings.skybox.SetFloat("_Rotation", 0.0f);
	}
	/// <summary>
	/// Delays the bottom ad by TimeVal seconds; Update uses a three-second delay after the result
	/// screen appears.
	/// </summary>
	IEnumerator CallAdsFunc(float TimeVal){
		yield return new WaitForSeconds (TimeVal);
		AllAdsScript.Instance.ShowAllAdsFunc (AdPosition.Bottom, false,false,true,false,false,false);
	}

	void Update () {
		if (GlobalData.isFinish) {
			// The flag is cleared first, so the result handling runs once for each time isFinish
			// is set.
			GlobalData.isFinish = false;
			txtCompletePosition.text = GlobalData.iposition.ToString ();
			// iposition is 1-based, so first place reads RankNoLastString[0].
			CS_PositionTxtST.text = RankNoLastString [GlobalData.iposition - 1];
			CanvasComplete.SetActive (true);
			FirstScene.Instance.UpdateAllStarValueFunc ();
			// The star count is read after UpdateAllStarValueFunc runs, so the label shows the
			// refreshed total against a fixed 45.
			CS_StarMainText.text = PlayerPrefs.GetInt ("AllStars").ToString () + "/45";
			int placeIndex = GlobalData.iposition - 1;
			// Only first place keeps the Next button usable.
			if(GlobalData.iposition!=1){
				print ("NextBtn.interactable"+GlobalData.iposition);
				NextBtn.interactable = false;
			}else{
				print ("GlobalData.iLevelNo"+GlobalData.iLevelNo);
				// A level is unlocked only when the won level is at or beyond the saved progress.
				// With SelectLap 3, winning level 3 stores 4, while winning level 2 leaves it at
				// 3.
				if (GlobalData.iLevelNo >= PlayerPrefs.GetInt ("SelectLap")) {
					print("PlayerPrefs.GetInt "+PlayerPrefs.GetInt ("SelectLap"));
					PlayerPrefs.SetInt ("SelectLap", PlayerPrefs.GetInt ("SelectLap") + 1);
					GlobalData.iLapNo = PlayerPrefs.GetInt ("SelectLap");
					PlayerPrefs.Save ();				
				}
			}
			// Picks the star sprite for the finishing place. If the place is past the end of the
			// list, the image keeps its current sprite.
			for (int i = 0; i < LevelStarSprites.Count; i++) {
				if(i==placeIndex){
					GP_StarsImg.sprite = LevelStarSprites [i];
				}
			}

			StartCoroutine (CallAdsFunc (3.0f));

			// The store label starts at the balance before the reward, so the count-up in WinFunc
			// or LoseFunc starts from the old value.
			CS_StoreText.text = PlayerPrefs.GetInt ("Coins").ToString ();
			// Places 1, 2 and 3 earn 5x, 3x and 1x LevelCoins, and any other place loses 1x. With
			// LevelCoins 100 that is +500, +300, +100 or -100.
			if(GlobalData.iposition==1){
				StartCoroutine (WinFunc (GlobalData.LevelCoins*5));
			}else if(GlobalData.iposition==2){
				StartCoroutine (WinFunc (GlobalData.LevelCoins*3));
			}else if(GlobalData.iposition==3){
				StartCoroutine (WinFunc (GlobalData.LevelCoins));
			}else{
				StartCoroutine (LoseFunc (GlobalData.LevelCoins));
			}
		}
	}
	/// <summary>
	/// Waits half a second after setting the win image, then counts both reward labels up from 0 in
	/// steps of WinCoins / 30 per frame. For example, 500 coins climbs 16 per frame and finishes in
	/// about 32 frames.
	/// </summary>
	IEnumerator WinFunc(int WinCoins){
		
		W_L_Img.sprite = Win_img;
		yield return new WaitForSeconds (0.5f);
		StartCoroutine (UIAnimationFunc (false,CS_RM_CoinText, null, 0, WinCoins, WinCoins/30));	
		StartCoroutine (UIAnimationFunc (false,CS_RM_CoinTextShadow, null, 0, WinCoins, WinCoins/30));	
		// The new balance is saved before the store label starts animating from the old value
		// TempCoins, so the label catches up to a value already in PlayerPrefs.
		int TempCoins = PlayerPrefs.GetInt ("Coins");
		PlayerPrefs.SetInt ("Coins", PlayerPrefs.GetInt ("Coins") + WinCoins);
		StartCoroutine (UIAnimationFunc (false,CS_StoreText, null, TempCoins, PlayerPrefs.GetInt ("Coins"), WinCoins/10));
		yield return new WaitForSeconds (1.0f);
		// One second later a floating label shows the amount while it scales to 5x over two
		// seconds and fades to alpha 0 at speed 2.
		CS_RM_CoinTextTemp.text = WinCoins.ToString ();
		iTween.ScaleTo (CS_RM_CoinTextTemp.gameObject,iTween.Hash ("x",5.0f,"y",5.0f,"time",2.0f,"easetype",iTween.EaseType.easeOutExpo));
		StartCoroutine (FadeInImage (null,CS_RM_CoinTextTemp,0.0f,2.0f));
	}

	/// <summary>
	/// Same sequence as WinFunc but subtracting. MinVal true makes the labels show a leading minus,
	/// and the store label counts down from the old balance in steps of LoseCoins / 30.
	/// </summary>
	IEnumerator LoseFunc(int LoseCoins){
		W_L_Img.sprite = Lose_img;
		yield return new WaitForSeconds (0.5f);
		StartCoroutine (UIAnimationFunc (true,CS_LP_CoinText, null, 0, LoseCoins, LoseCoins/30));
		StartCoroutine (UIAnimationFunc (true,CS_LP_CoinTextShadow, null, 0, LoseCoins, LoseCoins/30));
		int TempCoins = PlayerPrefs.GetInt ("Coins");
		PlayerPrefs.SetInt ("Coins", PlayerPrefs.GetInt ("Coins") - LoseCoins);
		StartCoroutine (UIAnimationFunc (false,CS_StoreText, null, TempCoins, PlayerPrefs.GetInt ("Coins"), LoseCoins/30));
		yield return new WaitForSeconds (1.0f);
		CS_RM_CoinTextTemp.text = (-LoseCoins).ToString ();
		iTween.ScaleTo (CS_RM_CoinTextTemp.gameObject,iTween.Hash ("x",5.0f,"y",5.0f,"time",2.0f,"easetype",iTween.EaseType.easeOutExpo));
		StartCoroutine (FadeInImage (null,CS_RM_CoinTextTemp,0.0f,2.0f));
	}

	/// <summary>
	/// Moves CurrCoins toward IncressCoins by Speed each frame and clamps at the target, so the
	/// last step lands exactly on it. The coin sound plays once at the start.
	/// </summary>
	public IEnumerator UIAnimationFunc(bool MinVal,Text ChangeText,Image ChangeImg,float CurrCoins,float IncressCoins,float Speed){
		SoundScripts.Instance.PlaySounds (SoundScripts.Instance.Coins);
		// Integer division in the callers can give a zero step, for example 20 / 30 = 0, which is
		// replaced with 1 so the loop can finish.
		if (Speed <= 0) {
			Speed = 1.0f;
		}
		// The direction is chosen once. When the two values are equal, the decreasing branch is
		// taken and its loop does not run.
		if (CurrCoins < IncressCoins) {
			while (CurrCoins < IncressCoins) {
				CurrCoins = CurrCoins + Speed;
				if (CurrCoins > IncressCoins) {
					CurrCoins = IncressCoins;
				}
				if (ChangeText != null) {
					if (MinVal) {
						ChangeText.text = "-" + CurrCoins;
					} else {
						ChangeText.text = CurrCoins.ToString ();
					}
				}else if(ChangeImg!=null){
					// fillAmount receives the raw count, so an Image target is only meaningful
					// when both values lie between 0 and 1.
					ChangeImg.fillAmount = CurrCoins;
				}
				yield return null;
			}
		}else{
			while (CurrCoins > IncressCoins) {
				CurrCoins = CurrCoins - Speed;
				if (CurrCoins < IncressCoins) {
					CurrCoins = IncressCoins;
				}
				if (ChangeText != null) {
					if (MinVal) {
						ChangeText.text = "-" + CurrCoins;
					} else {
						ChangeText.text = CurrCoins.ToString ();
					}
				}else if(ChangeImg!=null){
					ChangeImg.fillAmount = CurrCoins;
				}
				yield return null;
			}
		}
		yield return null;
	}
	public void OnPause(){
		// Pausing takes LevelCoins from the balance and OnContinue adds them back. A pause
		// followed by continue nets zero, while pausing and then leaving through a menu button
		// keeps the deduction.
		PlayerPrefs.SetInt ("Coins", PlayerPrefs.GetInt ("Coins") - GlobalData.LevelCoins);
		AllAdsScript.Instance.ShowAllAdsFunc (AdPosition.Bottom, false,true,true,false,false,false);
		SoundScripts.Instance.PlaySounds (SoundScripts.Instance.AllButtons);
		CanvasPause.SetActive (true);
		// Clearing isStart and setting iGamePause tell other scripts that read GlobalData that the
		// race is halted.
		GlobalData.isStart = false;
		GlobalData.iGamePause = true;
		if (GlobalData.iCarNo == 1) {
			// Freezing position and rotation stops the player's and the AI cars' bodies where they
			// are while the pause canvas is open.
			PlayerCarRigidBody01.constraints = RigidbodyConstraints.FreezePosition  | RigidbodyConstraints.FreezeRotation;
			for (int i = 0; i < OtherAllPlayerRigidBody01.Count; i++) {
				OtherAllPlayerRigidBody01[i].constraints = RigidbodyConstraints.FreezePosition  | RigidbodyConstraints.FreezeRotation;
			}
		}
		if (GlobalData.iCarNo == 2) {
			PlayerCarRigidBody02.constraints = RigidbodyConstraints.FreezePosition  | RigidbodyConstraints.FreezeRotation;
			for (int i = 0; i < OtherAllPlayerRigidBody02.Count; i++) {
				OtherAllPlayerRigidBody02[i].constraints = RigidbodyConstraints.FreezePosition  | RigidbodyConstraints.FreezeRotation;
			}
		}
		if (GlobalData.iCarNo == 3) {
			PlayerCarRigidBody03.constraints = RigidbodyConstraints.FreezePosition  | RigidbodyConstraints.FreezeRotation;
			for (int i = 0; i < OtherAllPlayerRigidBody03.Count; i++) {
				OtherAllPlayerRigidBody03[i].constraints = RigidbodyConstraints.FreezePosition  | RigidbodyConstraints.FreezeRotation;
			}
		}
		if (GlobalData.iCarNo == 4) {
			PlayerCarRigidBody04.constraints = RigidbodyConstraints.FreezePosition  | RigidbodyConstraints.FreezeRotation;
			for (int i = 0; i < OtherAllPlayerRigidBody04.Count; i++) {
				OtherAllPlayerRigidBody04[i].constraints = RigidbodyConstraints.FreezePosition  | RigidbodyConstraints.FreezeRotation;
			}
		}
		if (GlobalData.iCarNo == 5) {
			PlayerCarRigidBody05.constraints = RigidbodyConstraints.FreezePosition  | RigidbodyConstraints.FreezeRotation;
			for (int i = 0; i < OtherAllPlayerRigidBody05.Count; i++) {
				OtherAllPlayerRigidBody05[i].constraints = RigidbodyConstraints.FreezePosition  | RigidbodyConstraints.FreezeRotation;
			}
		}
	}
	/// <summary>
	/// Shows the top ad and reloads the current scene through OnRestartEnumFunc.
	/// </summary>
	public void OnRestart(){
		AllAdsScript.Instance.ShowAllAdsFunc (AdPosition.Top, true,false,false,false,false,false);
		SoundScripts.Instance.PlaySounds (SoundScripts.Instance.AllButtons);
		StartCoroutine (OnRestartEnumFunc ());
	}

	public void OnNext(){
		// Marks the return as "GamePlayNext" for the next scene, then loads scene index 3.
		GlobalData.LastSceneName = "GamePlayNext";
		AllAdsScript.Instance.ShowAllAdsFunc (AdPosition.Top, true,false,false,false,false,false);
		SoundScripts.Instance.PlaySounds (SoundScripts.Instance.AllButtons);
		StartCoroutine (OnLoadSceneEnumFunc (3));
	}
	IEnumerator OnRestartEnumFunc(){
		FirstScene.Instance.VisibleOnLoadingScreen ();
		yield return new WaitForSeconds (1.0f);
		// Reloads the scene by its own build index, which runs Start again from a fresh scene.
		Application.LoadLevelAsync (Application.loadedLevel);
	}
	public void OnLevels(){
		AllAdsScript.Instance.ShowAllAdsFunc (AdPosition.Top, true,false,false,false,false,false);
		GlobalData.LastSceneName = "GamePlay";
		// AllScreenStr tells SoundScripts which screen's music comes next; the target is scene
		// index 3.
		SoundScripts.Instance.AllScreenStr = "LevelScreen";
		SoundScripts.Instance.PlaySounds (SoundScripts.Instance.AllButtons);
		StartCoroutine (OnLoadSceneEnumFunc (3));
	}

	public void OnMenu(){
		AllAdsScript.Instance.ShowAllAdsFunc (AdPosition.Top, true,false,false,false,false,false);
		GlobalData.LastSceneName = "GamePlay";
		// OnMenu and OnHome do the same work: set the music key to "MainMenu" and load scene index
		// 1.
		SoundScripts.Instance.AllScreenStr = "MainMenu";
		SoundScripts.Instance.PlaySounds (SoundScripts.Instance.AllButtons);
		StartCoroutine (OnLoadSceneEnumFunc (1));
	}

	public void OnHome(){
		AllAdsScript.Instance.ShowAllAdsFunc (AdPosition.Top, true,false,false,false,false,false);
		GlobalData.LastSceneName = "GamePlay";
		SoundScripts.Instance.AllScreenStr = "MainMenu";
		SoundScripts.Instance.PlaySounds (SoundScripts.Instance.AllButtons);
		StartCoroutine (OnLoadSceneEnumFunc (1));
	}
	public void OnContinue(){
		// Gives back the LevelCoins taken by OnPause, then clears all rigidbody constraints, which
		// also removes any constraints the bodies had before the pause.
		PlayerPrefs.SetInt ("Coins", PlayerPrefs.GetInt ("Coins") + GlobalData.LevelCoins);
		AllAdsScript.Instance.ShowAllAdsFunc (AdPosition.Top, true,false,false,false,false,false);
		SoundScripts.Instance.PlaySounds (SoundScripts.Instance.AllButtons);
		GlobalData.isStart = true;
		GlobalData.iGamePause = false;
		CanvasPause.SetActive (false);
		if (GlobalData.iCarNo == 1) {
			PlayerCarRigidBody01.constraints = RigidbodyConstraints.None;
			for (int i = 0; i < OtherAllPlayerRigidBody01.Count; i++) {
				OtherAllPlayerRigidBody01[i].constraints = RigidbodyConstraints.None;
			}
		}
		if (GlobalData.iCarNo == 2) {
			PlayerCarRigidBody02.constraints = RigidbodyConstraints.None;
			for (int i = 0; i < OtherAllPlayerRigidBody02.Count; i++) {
				OtherAllPlayerRigidBody02[i].constraints = RigidbodyConstraints.None;
			}
		}
		if (GlobalData.iCarNo == 3) {
			PlayerCarRigidBody03.constraints = RigidbodyConstraints.None;
			for (int i = 0; i < OtherAllPlayerRigidBody03.Count; i++) {
				OtherAllPlayerRigidBody03[i].constraints = RigidbodyConstraints.None;
			}
		}
		if (GlobalData.iCarNo == 4) {
			PlayerCarRigidBody04.constraints = RigidbodyConstraints.None;
			for (int i = 0; i < OtherAllPlayerRigidBody04.Count; i++) {
				OtherAllPlayerRigidBody04[i].constraints = RigidbodyConstraints.None;
			}
		}
		if (GlobalData.iCarNo == 5) {
			PlayerCarRigidBody05.constraints = RigidbodyConstraints.None;
			for (int i = 0; i < OtherAllPlayerRigidBody05.Count; i++) {
				OtherAllPlayerRigidBody05[i].constraints = RigidbodyConstraints.None;
			}
		}
	}
	IEnumerator OnLoadSceneEnumFunc(int No){
		// The loading screen is shown first, and the one-second wait gives it time to appear
		// before the asynchronous load starts.
		FirstScene.Instance.VisibleOnLoadingScreen ();
		yield return new WaitForSeconds (1.0f);
		Application.LoadLevelAsync (No);
	}
	public void OnMore(){
		SoundScripts.Instance.PlaySounds (SoundScripts.Instance.AllButtons);
		// Opens the address stored in GlobalData.More with the platform's URL handler.
		Application.OpenURL (GlobalData.More);
	}
}
