/*
 * Adds a limited-count missile weapon to a fire button that stays locked until the current score
 * or the saved high score reaches 14000, or the play counter (raised by one in every Awake)
 * reaches 25. Once unlocked, Update keeps up to two missiles parked on the tank at left and right
 * mount points and refills an empty mount one second after it empties. OnClick launches one of the
 * parked missiles, alternating sides, with a two-second cooldown. Awake must run before Start,
 * which copies the loaded count into the number of missiles still to be parked. While
 * MyDefine.stoped is set, Update and OnClick do nothing, so every timer freezes.
 */
using UnityEngine;

public class ButtonFireDismissial : MonoBehaviour {
	public GameObject dismissalPanel;
	public GameObject label;
	public GameObject missal;
	public bool isUnclocked;
	private int scoreToUnclock;
	public int dismissialNum;
	private int playTimeToUnclock;

	private float fireDelay;
	private float generateMissalTime;

	private SceneControl sc;
	private UISprite buttonBackGround;
	private UILabel buttonLabel;
	private UIButton fireButton;
	
	/// <summary>
	/// Missiles not yet placed on a mount; dismissialNum counts every unfired missile, so it stays
	/// ahead of this by the number currently parked.
	/// </summary>
	private int numNotBeSeen;
	private Transform firePosLeft;
	private Transform firePosRight;
	private Transform playerTransform;
	private float timePassed;
	private GameObject missalLeft;
	private GameObject missalRight;
	/// <summary>
	/// Which mount fires next when both are loaded.
	/// </summary>
	private bool isLeft;
	private Transform firepos;
	private float timeLeft;
	private float timeRight;
	private GameObject thisPanel;

	void Awake()
	{
		//initiate
		scoreToUnclock = 14000;
		playTimeToUnclock = 25;

		dismissialNum = 6;
		// Resumes from one of three save slots; with no stored value, or an ID outside 1 to 3, the
		// count stays at 6.
		if(MyDefine.isLoadSavedGame)
		{
			if(MyDefine.loadGameID == 1)
			{
				dismissialNum = PlayerPrefs.GetInt ("missalNum1", 6);
			}
			if(MyDefine.loadGameID == 2)
			{
				dismissialNum = PlayerPrefs.GetInt ("missalNum2", 6);
			}			
			if(MyDefine.loadGameID == 3)
			{
				dismissialNum = PlayerPrefs.GetInt ("missalNum3", 6);
			}
		}

		fireDelay = 2;
		thisPanel = null;
		generateMissalTime = 1;
		isLeft = true;
		
		isUnclocked = false;
		missalLeft = null;
		missalRight = null;
		// Refill timers start full, so the first unlocked Update parks both missiles at once.
		timeLeft = generateMissalTime;
		timeRight = generateMissalTime;

		//playTime save
		PlayerPrefs.SetInt("playTime", PlayerPrefs.GetInt("playTime", 0) + 1);
	}

	void Start () {
		sc = GameObject.FindGameObjectWithTag("MyTank").GetComponent<SceneControl>();
		buttonBackGround = gameObject.transform.FindChild("Background").GetComponent<UISprite>();
		buttonLabel = gameObject.transform.FindChild("Label").GetComponent<UILabel>();
		fireButton = gameObject.GetComponent<UIButton>();
		fireButton.isEnabled = true;

		firePosLeft = GameObject.Find("MissalPosLeft").transform;
		firePosRight = GameObject.Find("MissalPosRight").transform;
		playerTransform = GameObject.FindGameObjectWithTag("MyTank").transform;
		// Relies on Awake having already loaded the count; AddMissal then keeps both counters in
		// step.
		numNotBeSeen = dismissialNum;

		//set the sound
		gameObject.GetComponent<UIButtonSound>().volume = MyDefine.volumn;
	}

	public void AddMissal(int num)
	{
		// Both counts grow, so Update parks the new missiles as mounts free up; the label update
		// relies on Start having found buttonLabel.
		dismissialNum += num;
		numNotBeSeen += num;
		buttonLabel.text = dismissialNum.ToString();
	}
	
	void Update () {
		//check state
		if(MyDefine.stoped)
		{
			return;
		}

		//check if is unclock
		if(!isUnclocked)
		{
			//check socre
			if(sc.score >= scoreToUnclock || PlayerPrefs.GetInt("HightestScore", 0) >= scoreToUnclock || PlayerPrefs.GetInt("playTime", 0) >= playTimeToUnclock)
			{
				//notify for new missal unclock
				if(PlayerPrefs.GetInt("Notify", 0) == 0)
				{
					// Shown at most once across sessions, because the Notify preference is set to
					// 1 right after; the notice is destroyed after three seconds.
					GameObject notice = Instantiate(label);
					notice.transform.parent = GameObject.Find("Panel").transform;
					notice.transform.localPosition = new Vector3(0, 0, 48);
					notice.transform.localScale = new Vector3(70, 70, 1);
					Destroy(notice, 3f);

					PlayerPrefs.SetInt("Notify", 1);
				}

				//reset state
				buttonBackGround.spriteName = "TankUI_81";
				// The count label is only filled in once the weapon unlocks.
				buttonLabel.text = dismissialNum.ToString();

				isUnclocked = true;
			}
		}

		//if is not unclock, we don't need to check missal
		if(!isUnclocked)
		{
			return;
		}

		//change the fire button state
		if(timePassed < fireDelay)
		{
			// The cooldown clock stops once it reaches fireDelay; OnClick resets it to 0.
			timePassed += Time.deltaTime;
		}

		//check the generate missal time
		if(missalLeft == null)
		{
			// A mount's refill timer runs only while that mount is empty; OnClick resets it to 0,
			// so a refill arrives one second after a launch.
			timeLeft += Time.deltaTime;
		}
		
		if(missalRight == null)
		{
			timeRight += Time.deltaTime;
		}
		
		//check missalLeft
		if(numNotBeSeen > 0 && missalLeft == null && timeLeft >= generateMissalTime)
		{
			missalLeft = Instantiate(missal);
			missalLeft.transform.position = firePosLeft.position;			
			missalLeft.transform.parent = playerTransform;
			missalLeft.transform.localScale = new Vector3(1, 1, 1.667f);
			missalLeft.transform.localRotation = Quaternion.Euler(0, 0, 0);
			// Parked missiles are kinematic children of the tank, so they ride along without
			// physics until launched.
			missalLeft.transform.GetComponent<Rigidbody>().isKinematic = true;
			numNotBeSeen--;
		}
		
		//check missalRight
		if(numNotBeSeen > 0 && missalRight == null && timeRight >= generateMissalTime)
		{
			missalRight = Instantiate(missal);
			missalRight.transform.position = firePosRight.position;			
			missalRight.transform.parent = playerTransform;
			missalRight.transform.localScale = new Vector3(1, 1, 1.667f);
			missalRight.transform.localRotation = Quaternion.Euler(0, 0, 0);
			missalRight.transform.GetComponent<Rigidbody>().isKinematic = true;
			numNotBeSeen--;
		}
		
		//check the button state
		if(timePassed >= fireDelay && dismissialNum > 0 && fireButton.isEnabled == false)
		{
			fireButton.isEnabled = true;
		}
	}
	
	void OnClick () 
	{
		//if stoped, can not fire
		if(MyDefine.stoped)
		{
			return;
		}

		//if is unclocked
		if(isUnclocked)
		{
			if(dismissialNum > 0 && timePassed >= fireDelay)
			{
				buttonLabel.text = (--dismissialNum).ToString();
				fireButton.isEnabled = false;
				timePassed = 0;

				//send the missal, the other one if this turn's slot is empty
				if((isLeft && missalLeft != null) || missalRight == null)
				{
					if(missalLeft != null)
					{
						//control for fire state
						missalLeft.transform.GetComponent<Rigidbody>().isKinematic = false;
						missalLeft.GetComponent<Missal>().isFire = true;
						missalLeft.GetComponent<Missal>().tx.GetComponent<ParticleSystem>().Play ();
						isLeft = false;
						missalLeft = null;
						timeLeft = 0;
					}
				}
				else
				{
					if(missalRight != null)
					{
						missalRight.transform.GetComponent<Rigidbody>().isKinematic = false;
						missalRight.GetComponent<Missal>().isFire = true;
						missalRight.GetComponent<Missal>().tx.GetComponent<ParticleSystem>().Play ();
						isLeft = true;
						missalRight = null;
						timeRight = 0;
					}
				}
			}
		}
		else //if is not unclocked
		{
			//show the dismissia panel
			MyDefine.stoped = true;
			thisPanel = Instantiate(dismissalPanel);
			thisPanel.transform.parent = GameObject.Find("Panel").transform;
			thisPanel.transform.localPosition = new Vector3(0, 0, 0);
			thisPanel.transform.localScale = new Vector3(1, 1, 1);
		}
	}
}
