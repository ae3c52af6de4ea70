/*
 * Drives the player unit, which switches between a robot form and a car form. Each frame, Update
 * reads the cross-platform axes and keyboard keys and moves the transform according to the current
 * form. It also runs a scripted jump, finishes a form change once the Converting clip stops, and
 * spawns a shot when FireB is set. UI buttons call the methods ending in F, which only set flags
 * or the Weapon index that Update later acts on. ReceiveDamage keeps Health and the slider in
 * step, and at zero health it either pauses for a rewarded video or ends the run.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityStandardAssets.CrossPlatformInput;
using AppodealAds.Unity.Api;
using AppodealAds.Unity.Common;

/// <summary>
/// Registered in Start as the rewarded video listener, so onRewardedVideoFinished can revive the
/// player after the video shown by DeadF.
/// </summary>
public class Control : MonoBehaviour, IRewardedVideoAdListener
{
	/// <summary>
	/// Update reads this index: 0 spawns FireBAll, 1 spawns Lazer, and 2 turns on the melee
	/// collider on FiteC. WeaponF and Shop set it.
	/// </summary>
	public int Weapon;
	/// <summary>
	/// Assigned in Awake; Shop changes Weapon through this reference.
	/// </summary>
	public static Control Instance;

	public AnimationClip Move;
	public AnimationClip Jump;
	public AnimationClip Stance;
	public AnimationClip Shooting;
	public AnimationClip Fyite;
	public AnimationClip Converting;

	/// <summary>
	/// Car-mode forward and reverse flags, set by the W and S keys or by MoveF and StopF.
	/// </summary>
	public bool MoveBB;
	public bool StopeBB;

    public Texture  JumpT,TransformT, FireT;

	public GameObject CarO, RobotO,PushO,Push1,FiteC, FireBAll, Lazer, CarP, RobotP;
	public Texture CarMoveT, CarStopT;

	public ForceMode Force;

	/// <summary>
	/// FiteTime counts how long the melee collider has been on. Jumpi is 0 while a jump rises and 1
	/// while it falls.
	/// </summary>
	public float Horintal, Vertical, Jumpi, TEst, FiteTime;
	/// <summary>
	/// Start sets RobotB, and the conversion branches in Update always set RobotB and CarB to
	/// opposite values.
	/// </summary>
	public bool isJump, CDown, CarB, RobotB, ConvertAnim, FireB;

	public AudioClip RobotShout, RobotWalk,GameSoundtrek, LazerA, FyiteA;
	AudioSource audio;
	AudioSource audioWalk;

	public Vector3 position;

	public GameObject GUI;
	public bool DeadB;
	public bool NextB;
	public GameObject DeadGUI, ControlGUI, NextGUI;
    public Slider HPSlider;
    public int Health;
    
	/// <summary>
	/// Returns true once Health is zero or below. A negative damage heals: with Health at 120,
	/// damage -500+120 = -380 brings it back to 500. The slider shows Health/500, so 500 shows as 1
	/// and 250 as 0.5.
	/// </summary>
	public bool ReceiveDamage(int damage) {
		Health -= damage;
        HPSlider.value= Health/ 500f;
		if (Health<=0) {
            // With a rewarded video loaded, time stops and the death panel waits for DeadF.
            // Otherwise the run ends at once with an interstitial and a reload of scene 0.
            if (Appodeal.isLoaded(Appodeal.REWARDED_VIDEO))
            {
                Time.timeScale = 0;
                GUI.SetActive(false);
                DeadGUI.SetActive(true);
            }
            else
            {
                Appodeal.show(Appodeal.INTERSTITIAL);
                SceneManager.LoadScene(0);
            }
			return true;
		} else 
		{
			return false;
		}
	}

    void Awake()
    {
        Instance = this;
    }
    void Start() 
    {

        this.GetComponent<Animation>()[Move.name].speed = 1.2f;
		RobotB = true;
        audio = GetComponent<AudioSource>();
        audio.clip = GameSoundtrek;
        audio.loop = true;
        audio.Play();
        // The walk sound gets its own AudioSource, so it neither replaces nor stops the soundtrack.
        audioWalk = gameObject.AddComponent<AudioSource>();
        audioWalk.clip = RobotWalk;
        audioWalk.loop = true;
        Init();
        Appodeal.setRewardedVideoCallbacks(this);
	}
	/// <summary>
	/// Resets health to 500 and shows the HUD with a full bar. Start and StartMenu.StartGame both
	/// call it.
	/// </summary>
	public void Init()
	{
		gameObject.SetActive(true);
        Health = 500;
        GUI.SetActive(true);
        HPSlider.value = 1;
}

	void Update ()
	{
		Horintal = CrossPlatformInputManager.GetAxis ("Horizontal");

		Vertical = CrossPlatformInputManager.GetAxis ("Vertical");

		if (RobotB)
		{
			RobotP.SetActive(true);
		} else 
		{
			RobotP.SetActive(false);
		}
		if (CarB)
		{
			CarP.SetActive(true);
		} else 
		{
			CarP.SetActive(false);
		}

		// The melee hitbox switches itself off after just over a second: FiteTime adds up frame
		// times and, at about 1.01, resets to 0 and disables the collider.
		if (FiteC.GetComponent<BoxCollider>().enabled)
		{
			FiteTime+=Time.deltaTime;
			if(FiteTime > 1)
			{
				FiteTime = 0;
				FiteC.GetComponent<BoxCollider>().enabled = false;
			}
		}

		// The robot only walks forward, at 100 units a second, when Vertical is above 0.1. Turning
		// is 3*Horintal degrees per frame and is not scaled by time, so full right input turns 3
		// degrees every frame.
		if (RobotB)
		{
			if (Vertical >0.1f) {
				if (!audioWalk.isPlaying)
				{
					audioWalk.Play();
				}

				if (!isJump)
				{
					gameObject.GetComponent<Animation>().Play(Move.name);
				}

				transform.Translate(Vector3.forward * Time.deltaTime*100f);

			} else {
				audioWalk.Stop();
				// When the robot is idle, the Stance clip runs at near-zero speed.
				gameObject.GetComponent<Animation>()[Stance.name].speed = 0.0001f;
				}
			if (Horintal > 0.1f) {
				transform.Rotate(Vector3.up * (3*Horintal));
			}
			if (Horintal < - 0.1f) {
				transform.Rotate(Vector3.up * (3*Horintal));
			}
		}

		// In car form the car drives forward at 600 units a second and reverses at 300. It turns
		// at 60*Horintal degrees per second.
		if (CarB) {
			if (MoveBB) {
				transform.position += transform.forward * 600 * Time.deltaTime;
			}
			if (StopeBB) {
				transform.position -= transform.forward * 300 * Time.deltaTime;
			}
			if (Horintal > 0.1f) {
				transform.Rotate (Vector3.up * (60*Horintal) * Time.deltaTime);
			}
			if (Horintal < - 0.1f) {
				transform.Rotate (Vector3.up * (60*Horintal) * Time.deltaTime);
			}
		}

		if (Input.GetKeyDown("space"))
		{
			isJump = true;
		}
		// From y 0 the jump rises 7 units a frame: after 17 frames y is 119, still below 120, so
		// it rises once more to 126. It then sets Jumpi to 1, which stops it rising again, and
		// falls 7 a frame to 0. The jump ends on the frame y is no longer above 0.1.
		if (isJump)
		{
			if(gameObject.transform.position.y <120 && Jumpi == 0)
			{
			transform.Translate (Vector3.up * 7);
			} else if (gameObject.transform.position.y >0.1f)
			{
				Jumpi = 1;
				transform.Translate (Vector3.down * 7);
			} else {
				CDown = true;
				isJump = false;
				Jumpi = 0;
			}
		}

		// ConvertF sets ConvertAnim. Once the clip stops, the form flags flip here. The
		// robot-to-car change swaps the models here, while the car-to-robot change swaps them in
		// ConvertF.
		if (ConvertAnim) 
		{
			if (!this.GetComponent<Animation>().isPlaying)
			{
				if (RobotB) 
				{
					ConvertAnim = false;
					CarB = true;
					RobotB = false;
					RobotO.SetActive(false);
					CarO.SetActive(true);
				}
				else
				{
					ConvertAnim = false;
					RobotB = true;
					CarB = false;
				}
			}
		}



		// FireF sets FireB only when there is no vertical input. Each shooting branch clears
		// FireB, so one press fires once. Shots spawn at PushO in robot form and at Push1 in car
		// form, with the player's rotation.
		if (FireB) 
		{
			if (Weapon ==0 )
			{
			
				if (Vertical == 0) 
				{
					GetComponent<Animation>().Play(Shooting.name);
					audio.PlayOneShot(RobotShout);
					FireB = false;
					if(RobotB)
					{
						Instantiate (FireBAll, PushO.transform.position, gameObject.transform.rotation);
					}else
					{
						Instantiate (FireBAll, Push1.transform.position, gameObject.transform.rotation);
					}
				}else
				{
					GetComponent<Animation>().Play(Shooting.name);
					audio.PlayOneShot(RobotShout);
					FireB = false;
					if(RobotB)
					{
						Instantiate (FireBAll, PushO.transform.position, gameObject.transform.rotation);
					}else
					{
						Instantiate (FireBAll, Push1.transform.position, gameObject.transform.rotation);
					}
				}
			}

			if (Weapon ==1 )
			{

				if (Vertical == 1) 
				{
					GetComponent<Animation>().Play(Shooting.name);
					audio.PlayOneShot(LazerA);
					FireB = false;
					if(RobotB)
					{
						Instantiate (Lazer, PushO.transform.position, gameObject.transform.rotation);
					}else
					{
						Instantiate (Lazer, Push1.transform.position, gameObject.transform.rotation);
					}
				}else
				{
					GetComponent<Animation>().Play(Shooting.name);
					audio.PlayOneShot(LazerA);
					FireB = false;
					if(RobotB)
					{
						Instantiate (Lazer, PushO.transform.position, gameObject.transform.rotation);
					}else
					{
						Instantiate (Lazer, Push1.transform.position, gameObject.transform.rotation);
					}
				}
			}
			// The melee attack only runs while Vertical is exactly 0; otherwise FireB stays set
			// until it is.
			if (Weapon == 2)
			{
				if (Vertical == 0) 
				{
					audio.PlayOneShot(FyiteA);
					// Fire gives the object named Fite 25 damage. The timer near the top of Update
					// switches this collider off again.
					FiteC.GetComponent<BoxCollider>().enabled = true;
					this.GetComponent<Animation>()[Fyite.name].speed = 4;
					GetComponent<Animation>().Play(Fyite.name);
					FireB = false;
				}
			}
		}


		//PC----------
		if (Input.GetKeyDown(KeyCode.W))
		{
			// The W and S keys do the same as the MoveF and StopF buttons.
			MoveBB = true;
		}
		if (Input.GetKeyUp(KeyCode.W))
		{
			MoveBB = false;
		}
		if (Input.GetKeyDown(KeyCode.S))
		{
			StopeBB = true;
		}
		if (Input.GetKeyUp(KeyCode.S))
		{
			StopeBB = false;
		}
	}


	public void FireF()
	{
		if (Vertical ==0) 
		FireB =true;
	}
	/// <summary>
	/// The space key also sets isJump in Update, but without playing the Jump clip.
	/// </summary>
	public void JumpF()
	{
		isJump = true;
		 gameObject.GetComponent<Animation>().Play(Jump.name);
	}
	/// <summary>
	/// Robot to car plays Converting forward once, starting at 0.11 seconds. Car to robot plays it
	/// backwards from its end at speed -1, and swaps in the robot model right away so the reverse
	/// clip is seen on it.
	/// </summary>
	public void ConvertF()
	{
		if (RobotB) 
		{
			this.GetComponent<Animation>()[Converting.name].speed = 1;
			this.GetComponent<Animation>()[Converting.name].time = 0.11f;
			this.GetComponent<Animation>()[Converting.name].wrapMode = WrapMode.Once;
			this.GetComponent<Animation>().Play(Converting.name);
			ConvertAnim = true;
		} else 
		{
			this.GetComponent<Animation>()[Converting.name].speed = -1;
			this.GetComponent<Animation>()[Converting.name].time = this.GetComponent<Animation>()[Converting.name].length;
			this.GetComponent<Animation>()[Converting.name].wrapMode = WrapMode.Once;
			this.GetComponent<Animation>().Play(Converting.name);
			CarO.SetActive(false);
			RobotO.SetActive(true);
			ConvertAnim = true;
		}

	}
	public void MoveF(bool B)
	{
		if (B) 
		{
			MoveBB = true;
		} else 
		{
			MoveBB = false;
		}
	}
	public void StopF(bool B)
	{
		if (B) 
		{
			StopeBB = true;
		} else 
		{
			StopeBB = false;
		}
	}

	public void WeaponF(int i)
	{
		Weapon = i;
		
	}
	/// <summary>
	/// true means the player gives up: time is restored first so the reloaded scene 0 is not
	/// paused. false hides the death panel, shows the next panel and plays the rewarded video.
	/// </summary>
	public void DeadF(bool dead)
	{
		if (dead) 
		{
			Time.timeScale = 1;
			SceneManager.LoadScene(0);
		}
		if (!dead) 
		{
			DeadGUI.SetActive(false);
			NextGUI.SetActive(true);
            Appodeal.show(Appodeal.REWARDED_VIDEO);
		}
	}

	/// <summary>
	/// Passing -500+Health as damage sets Health to exactly 500 and refills the bar.
	/// </summary>
	public void NextF()
	{
		Time.timeScale = 1;
		ReceiveDamage(-500+Health);
		
		GUI.SetActive(true);
		NextGUI.SetActive(false);
	}

    public void onRewardedVideoLoaded()
    {
    }

    public void onRewardedVideoFailedToLoad()
    {
    }

    public void onRewardedVideoShown()
    {
    }

    /// <summary>
    /// Appodeal calls this when the video completes; it revives the player the same way NextF does.
    /// </summary>
    public void onRewardedVideoFinished(int amount, string name)
    {
        Time.timeScale = 1;
        ReceiveDamage(-500 + Health);

        GUI.SetActive(true);
        NextGUI.SetActive(false);
    }

    public void onRewardedVideoClosed()
    {
    }
}
