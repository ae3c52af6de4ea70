/*
 * Controls a player that switches between a robot and a car form. Update syncs the two part
 * objects to the RobotB and CarB mode flags. While no conversion or shot is pending, it reads the
 * axes to walk or drive, turn, and run a frame-stepped jump. The flags it checks are raised by the
 * public handlers FireF, JumpF, ConvertF, MoveF and StopF, and by the space, W and S keys. Update
 * then finishes a conversion once its clip stops, and spawns the pending shot.
 */
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;


public class ControlOld : MonoBehaviour {


    //Loading animation..
    public AnimationClip Move;
    public AnimationClip Jump;
    public AnimationClip Stance;
    public AnimationClip Shooting;
    public AnimationClip Converting;


    /// <summary>
    /// Car drive flags: MoveBB pushes forward and StopeBB pushes back, set by MoveF/StopF or by
    /// holding W/S.
    /// </summary>
    public bool MoveBB;
    public bool StopeBB;
    //Loading texture ...
    public  Texture JumpT;
    public Texture TransformT;
    public Texture FireT; 


    //Robot and Car 
    public GameObject CarO;
    public GameObject RobotO;
    //push 
    public GameObject PushO;
    public GameObject FireBAll;
    public GameObject CarP;
    public GameObject RobotP;

    //push car 
    public Texture CarMoveT;
    public Texture CarStopT;

    //Movement Manager.......
    public ForceMode Force;
	public float Horintal;
	public float Vertical;
    /// <summary>
    /// Jump phase: 0 while rising, 1 once falling has begun.
    /// </summary>
    public float Jumpi;
    public bool isJump;
    public bool CDown;
    public bool CarB;
    public bool RobotB;
    /// <summary>
    /// True from ConvertF until the conversion clip stops; while true, axis input, movement and
    /// jumping are skipped.
    /// </summary>
    public bool ConvertAnim;
    /// <summary>
    /// Set by FireF. While true, movement is skipped until Update spawns the shot and clears it the
    /// same frame.
    /// </summary>
    public bool FireB;


    public AudioClip RobotShout;
    public AudioClip RobotWalk;
    public AudioClip GameSoundtrek;
    private AudioSource audio;
    /// <summary>
    /// A second source, so the looping walk sound plays beside the soundtrack on the first source.
    /// </summary>
    private AudioSource audioWalk;

    public GameObject GUI;

    public Vector3 position;

    void Start() {
        GetComponent<Animation>()[Move.name].speed = 1.2f;
        // The game starts in robot form.
        RobotB = true;

        //sound 
        audio = GetComponent<AudioSource>();
        audio.clip = GameSoundtrek  ;
        audio.loop= true ;
        audio.Play();


        audioWalk = gameObject.AddComponent<AudioSource>();
        audioWalk.clip = RobotWalk;
        audioWalk.loop = true ;
    }
    // Update is called once per frame
    void Update() {

        // Every frame, the robot and car part objects are shown or hidden to match the mode flags.
        if (RobotB)
        {
            RobotP.SetActive(true);
        }
        else
        {
            RobotP.SetActive(false);
        }

        if (CarB)
        {
            CarP.SetActive(true); 
        }
        else
        {
            CarP.SetActive(false);
        }


        // Movement, turning and jumping run only when no conversion or shot is pending.
        if (ConvertAnim == false && FireB == false)
        {
            //get axis 
        Horintal = CrossPlatformInputManager.GetAxis("Horizontal");
        Vertical = CrossPlatformInputManager.GetAxis("Vertical");
        
        //Here are the translation & Rotat for robot !! 
        if (RobotB)
        {
          
           
            if (Vertical > 0.1f)
            {
                //walking sound for robot 
                if (audioWalk.isPlaying == false)
                {
                    audioWalk.Play();
                }
                if (isJump == false)
                {
                    gameObject.GetComponent<Animation>().Play(Move.name);
                }
                 
                // Moves 7 units each frame with no time scaling, so distance per second follows
                // the frame rate.
                transform.position = transform.position + transform.forward * 7;
               
            }
            else
            {
                 audioWalk.Stop();
                // A near-zero speed on the stance clip holds the robot almost still while idle.
                GetComponent<Animation>()[Stance.name].speed = 0.0001f;
            }
            //Robot 360 Movement
            if (Horintal > 0.1f)
            {
                // Axis values inside ±0.1 are ignored. Turning is 3 degrees per frame per unit of
                // axis, e.g. an axis of 0.5 turns 1.5 degrees.
                transform.Rotate(Vector3.up * (3 * Horintal));

            }

            if (Horintal < -0.1f)
            {
                transform.Rotate(Vector3.up * (3 * Horintal));
              
            }
        }
        //here for rotat and translation for car 
        if (CarB)
        {
        
            // If MoveBB and StopeBB are both set, the forward and back steps of 9 units cancel
            // out.
            switch (MoveBB)
            {
                case true:
                    transform.position = transform.position + transform.forward * 9 ;
                    break;
            }
            switch (StopeBB)
            {
                case true:
                    transform.position = transform.position - transform.forward * 9 ;
                    break;
            }
            if (Horintal > 0.1f)
            {
                // The car turns at twice the robot's rate, 6 degrees per frame per unit of axis.
                transform.Rotate(Vector3.up * (6 * Horintal));

            }

            if (Horintal < -0.1f)
            {
                transform.Rotate(Vector3.up * (6 * Horintal));

            }
        }
        //for jump button
        if (Input.GetKeyDown("space") )
        {
            isJump = true;
           
           }
        if (isJump)
        {


            GetComponent<Animation>().Play(Jump.name);


            // The jump rises 7 units a frame while y is below 120 and Jumpi is 0. Once y reaches
            // 120, Jumpi becomes 1 and it falls 7 a frame until y is at most 0.1, then the flags
            // reset. From y = 0 it climbs to 126 and falls back to 0.
            if (gameObject.transform.position.y < 120 && Jumpi == 0)
            {
                transform.Translate(Vector3.up * 7);

            }
            else
            {
                if (gameObject.transform.position.y > 0.1f)
                {
                    Jumpi = 1;
                    transform.Translate(Vector3.down * 7);
                }
                else
                {
                    CDown = true;
                    isJump = false;
                    Jumpi = 0;
                }
            }

        }
        }
        //transformation ...
        if (ConvertAnim == true && GetComponent<Animation>().isPlaying == false)
        {
            if (RobotB == true)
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
        // Every pending shot plays the shout and spawns FireBAll at PushO, facing the object's
        // way.
        if (FireB == true)
        {
            // A standing shot cleared RobotB in FireF, so it is restored here unless in car mode.
            if (Vertical == 0 )
            {
                //sound 
                audio.PlayOneShot(RobotShout);
                FireB = false ;
                // A standing shot cleared RobotB in FireF, so it is set back here unless the car
                // is active.
                RobotB = !CarB;
                Instantiate(FireBAll, PushO.transform.position, gameObject.transform.rotation);
            }

            else
            {
                //sound
                audio.PlayOneShot(RobotShout);
                FireB = false ;
                Instantiate(FireBAll, PushO.transform.position, gameObject.transform.rotation);
            }
        }

        //Just to see in  unity 
           if (Input.GetKeyDown(KeyCode.W))
        {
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


    
    }// end updat function 
    /// <summary>
    /// Only a standing shot plays the shooting clip and leaves robot form. Update then restores
    /// RobotB when it fires.
    /// </summary>
    public void FireF()
    {

        if (Vertical == 0)
        {
            gameObject.GetComponent<Animation>().Play(Shooting.name);
            RobotB = false;
            FireB = true;
          
        }
        else
        {
          FireB = true;
        }
    }
    public void JumpF()
    {
        isJump = true;
       
    }
    /// <summary>
    /// Robot to car plays the conversion clip forward once, from 0.11 s. Car to robot plays it
    /// backward from its end at speed -1 and shows the robot model at once.
    /// </summary>
    public void ConvertF()
       
        
    {
        if (RobotB == true)
        {
            GetComponent<Animation>()[Converting.name].speed = 1;
            GetComponent<Animation>()[Converting.name].time = 0.11f ;
            GetComponent<Animation>()[Converting.name].wrapMode = WrapMode.Once;
            gameObject.GetComponent<Animation>().Play(Converting.name);
            ConvertAnim = true;
        }
        else
        {
          GetComponent<Animation>()[Converting.name].speed = -1;
           GetComponent<Animation>()[Converting.name].time = GetComponent<Animation>()[Converting.name].length;
            GetComponent<Animation>()[Converting.name].wrapMode = WrapMode.Once;
            gameObject.GetComponent<Animation>().Play(Converting.name);
            CarO.SetActive(false);
            RobotO.SetActive(true);
            ConvertAnim = true;
        }
    }
    /// <summary>
    /// The drive button press (true) and release (false) map straight onto MoveBB.
    /// </summary>
    public void MoveF(bool B)
    {
        if (B == true)
        {

            MoveBB = true;
           
        }
        else
        {
            MoveBB = false;
        }
    }
    /// <summary>
    /// The reverse button works the same way on StopeBB.
    /// </summary>
    public void StopF(bool B)
    {
        if (B == true)
        {

            StopeBB = true;
        }
        else
        {
            StopeBB = false;
        }
    }
    
}
