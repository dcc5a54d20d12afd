/*
 * Runs one timed round. Awake spawns the avatar chosen by the saved "player" preference, points
 * the joystick and button at it, and loops a random clip on the player's audio source. Start
 * caches the labels and panels and hides the tip, pause and game-over panels. Update counts the
 * timer down once per second and ends the game when it reaches zero, saving a new high score.
 * Other scripts add points through the static instance with SetScore and ShowTip, and the
 * On...Press handlers pause, resume or leave the round.
 */
using UnityEngine;

public class GameUI : MonoBehaviour {
	
	/// <summary>
	/// Set in Awake so other scripts can reach this component, and holds the most recently awakened
	/// one.
	/// </summary>
	public static GameUI instance;
	
	/// <summary>
	/// Remaining round time in seconds, starting at 150, also exposed through Time_.
	/// </summary>
	private int m_time=150;
	private int m_score;
	private float lastTime;
	private int player;
	private int highScore;
	private UILabel txt_time;
	private UILabel txt_score;
	private UILabel txt_tip;
	private float timeShowTip = 1f;
	private int tipFlag = 0;
	private bool isGameOver = false;
	private GameObject pauseButton;
	private GameObject pausePlane;
	private GameObject gmPlane;
	private GameObject Joystick;
	private GameObject Joybutton;
	private GameObject result;
	private GameObject gift1;
	public GameObject sharkPrefeb;
	public GameObject crocoPrefeb;
	private AudioSource audioSource;
	public AudioClip[] adsource;
	public int Time_{
		get{return m_time;}
		set{m_time = value;}
	}
	
	void Awake()
	{
		GameUI.instance = this;
		
		player = PlayerPrefs.GetInt("player",1);
		highScore = PlayerPrefs.GetInt("highScore",0);
		
		// Values other than 1 or 2 spawn nothing and leave the joystick and button unbound.
		switch(player)
		{
		case 1:
			GameObject shark = (GameObject)Instantiate(sharkPrefeb,new Vector3(390,6,264),Quaternion.identity);
			GameObject.Find("Move_Turn_Joystick").GetComponent<EasyJoystick>().YAxisTransform = shark.transform;
			GameObject.Find("Move_Turn_Joystick").GetComponent<EasyJoystick>().XAxisTransform = shark.transform;
			GameObject.Find("New button").GetComponent<EasyButton>().receiverGameObject = shark;
			break;
		case 2:
			GameObject croco = (GameObject)Instantiate(crocoPrefeb,new Vector3(390,6,264),Quaternion.identity);
			GameObject.Find("Move_Turn_Joystick").GetComponent<EasyJoystick>().YAxisTransform = croco.transform;
			GameObject.Find("Move_Turn_Joystick").GetComponent<EasyJoystick>().XAxisTransform = croco.transform;
			GameObject.Find("New button").GetComponent<EasyButton>().receiverGameObject = croco;
			break;
		}
		
		audio.volume = 1f;
		
		if(GameObject.FindGameObjectWithTag("Player"))
		{
			audioSource = GameObject.FindGameObjectWithTag("Player").GetComponent<AudioSource>();
		}
		else if(GameObject.FindGameObjectWithTag("Player2"))
		{
			audioSource = GameObject.FindGameObjectWithTag("Player2").GetComponent<AudioSource>();
		}
		
		// Picks an index from 0 to adsource.Length - 1, so an empty array makes adsource[r] throw.
		int r = Random.Range(0,adsource.Length);
		
		audioSource.loop = true;
		audioSource.clip = adsource[r];
		audioSource.volume = 2f;
		audioSource.Play();
	}
	
	void Start () {
		
		TaltetixFacade.Instance.CloseBanner();
		
		txt_time = GameObject.Find("UI Root/Time").GetComponent<UILabel>();
		txt_score = GameObject.Find("UI Root/Score").GetComponent<UILabel>();
		txt_tip = GameObject.Find("UI Root/Tip").GetComponent<UILabel>();
		
		txt_time.text = TimeUtil.FormatSecondToString(m_time, true);
		txt_score.text = m_score.ToString();
		
		pauseButton = GameObject.Find("UI Root/Pause");
		pausePlane = GameObject.Find("UI Root/PausePlane");
		gmPlane = GameObject.Find("UI Root/GameOverPlane");
		gift1 = GameObject.Find("UI Root/Gift1");
		Joystick = GameObject.Find("Move_Turn_Joystick");
		Joybutton = GameObject.Find("New button");
		result = GameObject.Find("UI Root/GameOverPlane/Result");
		txt_tip.gameObject.SetActive(false);
		pausePlane.SetActive(false);
		gmPlane.SetActive(false);
		lastTime = Time.time;
	}
	
	void Update () {
		
		// Ticks at most once per frame after more than a second has passed. Because lastTime is
		// reset on each tick, the countdown stops at zero.
		if(Time.time > lastTime + 1 && m_time > 0){
			lastTime = Time.time;
			m_time--;
			txt_time.text = TimeUtil.FormatSecondToString(m_time, true);
		}
		// isGameOver makes GameOver and the end ad run only once.
		if(m_time <= 0 && !isGameOver)
		{
			isGameOver = true;
			GameOver();
		//游戏结束时展示插屏广告
			TaltetixFacade.Instance.ShowAd(AD_MODE.interestial,AD_POS.gameend);
		}
		//监听键盘按下ESC/Home键
          if (Input.GetKeyDown(KeyCode.Escape) || Input.GetKeyDown(KeyCode.Home))
          {
			// Restores normal time before loading scene 0, since pausing sets timeScale to 0.
			Time.timeScale = 1;
			Application.LoadLevel(0);
          }
	
	}
	
	void FixedUpdate()
	{
		// A tipFlag of 1 means a tip is showing. It hides after about one second of fixed-step
		// time, and then the timer resets.
		if(tipFlag == 1){
			timeShowTip -= Time.deltaTime;
			if(timeShowTip > 0)
				return;
			txt_tip.gameObject.SetActive(false);
			timeShowTip = 1f;
			tipFlag = 0;
		}
	}
	
	void GameOver()
	{
		GameObject.Find("Move_Turn_Joystick").SetActive(false);
		GameObject.Find("New button").SetActive(false);
		pauseButton.SetActive(false);
		// Only a strictly higher score is saved, so a tie shows "timeup".
		if(m_score > highScore){
			result.GetComponent<UISprite>().spriteName = "newhigh";
			PlayerPrefs.SetInt("highScore",m_score);
		}
		else{
			result.GetComponent<UISprite>().spriteName = "timeup";
		}
		gmPlane.SetActive(true);
	}
	
	public void SetScore(int score)
	{
		m_score += score;
		txt_score.text = m_score.ToString();
	}
	
	public void ShowTip(string name,int score)
	{
		txt_tip.text = name + " " + "+" + score;
		txt_tip.gameObject.SetActive(true);
		tipFlag = 1;
	}
	void OnPausePress()
	{
		// This also freezes the countdown, because Time.time stops advancing while timeScale is 0.
		Time.timeScale = 0;
		pauseButton.SetActive(false);
		gift1.SetActive(false);
		Joystick.SetActive(false);
		Joybutton.SetActive(false);
		pausePlane.SetActive(true);
		
		TaltetixFacade.Instance.ShowAd(AD_MODE.interestial,AD_POS.gamepause);
	}
	void OnBackPress()
	{
		Time.timeScale = 1;
		Application.LoadLevel(0);
	}
	void OnRestartPress()
	{
		Time.timeScale = 1;
		// Re-saves the current avatar choice so the reloaded scene 1 spawns the same one.
		PlayerPrefs.SetInt("player",player);
		Application.LoadLevel(1);
	}
	void OnContinuePress()
	{
		Time.timeScale = 1;
		pauseButton.SetActive(true);
		gift1.SetActive(true);
		Joystick.SetActive(true);
		Joybutton.SetActive(true);
		pausePlane.SetActive(false);
	}
	
	void OnGiftPress()
	{
		TaltetixFacade.Instance.GotoGooglePlay();
	}
	
}
