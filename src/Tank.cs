/*
 * Player tank controller. It reads the steering knob's offset from its centre to set forward
 * force, turn rate and engine volume, and it runs a two-second fire cooldown that toggles the fire
 * button and fires a bullet once Fire has requested it. Enemy bullets lower life and update the
 * window sprite, life slider and smoke emitter; at zero, the tank sets the shared pause flag,
 * saves a higher score and shows the game-over panel. Pickups raise life through addLife, and
 * nothing moves until SteerWheel supplies the knob centre and sets isSteelWheelOk.
 */
using UnityEngine;
using System;

public class Tank : MonoBehaviour
{
    public float speedMax;
    public float rotate_speedMax = 10;

    public Transform fire_positon;
    public Rigidbody bullet;

    public AudioClip gameOverAudio;
    public float fire_delay;

    private Transform steeringWheelTransform;

    public GameObject gameOverPanel;
    public GameObject smoke;
    public int fullLife;

    public float volume;

    /// <summary>
    /// Set to true by SteerWheel after it writes steerWheelPos; movement, cooldown and firing all
    /// wait on it.
    /// </summary>
    public bool isSteelWheelOk;
    private GameObject lifeProgressBar;
    /// <summary>
    /// The knob centre in the knob's local space, written by SteerWheel; Update measures the
    /// steering offsets from it.
    /// </summary>
    public Vector3 steerWheelPos;
    private Rigidbody temp_rigitbody;
    /// <summary>
    /// Seconds since the last shot, counted up to fire_delay and then held there.
    /// </summary>
    private float time_past;
    private float bullet_speed;
    private GameObject particleGunFire;
    private GameObject particleGunSmoke;

    private UISlider uiProgressBar;
    public int life;
    /// <summary>
    /// isFire is a pending shot request from Fire(), and isFireReady marks the cooldown as
    /// finished; a shot needs both.
    /// </summary>
    bool isFire;
    bool isFireReady;
    private Color oldColor;
    private float deltaX, deltaY;
    public float speed;
    private float rotateSpeed;

    private int hightestScore;

    //所有和UI相关的脚本都要这么初始化。
    void Awake()
    {
        volume = MyDefine.volumn;
        // Update and FixedUpdate stay idle until SteerWheel sets this to true.
        isSteelWheelOk = false;
        mTransform = gameObject.transform;
        particleGunFire = mTransform.FindChild("FX_Gun_Point").transform.FindChild("Gun_Fire").gameObject;
        particleGunSmoke = mTransform.FindChild("FX_Gun_Point").transform.FindChild("Gun_Smoke").gameObject;
        spriteWindows = GameObject.Find("SpriteWindow").GetComponent<UISprite>();
        missalControl = GameObject.Find("ButtonFireDismissial").GetComponent<ButtonFireDismissial>();
        steeringWheelTransform = GameObject.Find("SteerWheel").transform;
        moveMusic = mTransform.FindChild("Tank_root").GetComponent<AudioSource>();
        moveMusic.volume = MyDefine.volumn;
        moveMusic.mute = false;
        moveMusic.Play();
        lifeProgressBar = GameObject.Find("LifeBar");
        cc = mTransform.FindChild("Main Camera").GetComponent<CameraControl>();
        if (particleGunFire == null)
        {
            Application.Quit();
            Debug.Log("not find particleGunFire");
        }
        uiProgressBar = lifeProgressBar.GetComponent<UISlider>();

        // Read once here; OnCollisionEnter compares the final score against this copy.
        hightestScore = PlayerPrefs.GetInt("HightestScore",0);
        buttonFire = GameObject.Find("ButtonFire").GetComponent<UIButton>();


        // These replace any inspector values, so speedMax is 0.4 and rotate_speedMax is 0.7 from
        // here on.
        speedMax = 0.4f;
        rotate_speedMax = 0.7f;

        o = null;
        smokeObject = null;
        gameOverPanelObject = null;
    }

    //这是外部接口，被开火按钮调用
    public void Fire()
    {
        // A request only registers while the fire button is enabled, which Update allows only
        // after the cooldown; Update then consumes it.
        if(!isFire&&buttonFire.isEnabled)
        {
            isFire = true;
        }
    }
    //cc是摄像机
    private CameraControl cc;
    private UISprite spriteWindows;
    private UIButton buttonFire;
    private GameObject o;
    /// <summary>
    /// Holds the current damage smoke, which OnCollisionEnter resizes or replaces and addLife
    /// removes.
    /// </summary>
    private GameObject smokeObject;
    /// <summary>
    /// Kept so that addLife can remove the game-over panel when life is restored.
    /// </summary>
    private GameObject gameOverPanelObject;
    private ButtonFireDismissial missalControl;
    private AudioSource moveMusic;


    void Start()
    {
        time_past = 0;
        // fire_delay and fullLife are fixed here, replacing inspector values.
        fire_delay = 2;
        isFire = false;
        isFireReady = false;

        fullLife = 22;
        bullet_speed = 80;

        if (MyDefine.isLoadSavedGame)
        {
            // Each save slot has its own life key, defaulting to 22; a loadGameID other than 1 to
            // 3 leaves life at its field value.
            if (MyDefine.loadGameID == 1)
            {
                life = PlayerPrefs.GetInt("life1", 22);
            }
            else if (MyDefine.loadGameID == 2)
            {
                life = PlayerPrefs.GetInt("life2", 22);
            }
            else if (MyDefine.loadGameID == 3)
            {
                life = PlayerPrefs.GetInt("life3", 22);
            }

        }
        else
        {
            life = fullLife;
        }

        //加载血量图片
        if ((life & 1) == 1)
        {
            // Odd life rounds up to the next pair, so each sprite covers two points: life 21 gives
            // windows_0 and life 1 gives windows_10.
            spriteWindows.spriteName = "windows_" + (11 - (life + 1) / 2);
        }
        else
        {
            // Even life 20 gives 11 - 10, so windows_1.
            spriteWindows.spriteName = "windows_" + (11 - life / 2);
        }

        //加  载坦克生命进度条
        uiProgressBar.sliderValue = life * 1.0f / fullLife;
        // audioSource is assigned only here, after Awake; both the firing sound and the game-over
        // sound use it.
        audioSource = gameObject.GetComponent<AudioSource>();
    }

    void Update()
    {
        // Returning here also freezes the fire cooldown, so it does not advance while paused or
        // before the knob is ready.
        if (MyDefine.stoped||!isSteelWheelOk)
        {
            return;
        }
        if (life <= 0)
        {
            return;
        }

        // These are offsets in the knob's local units from the centre that SteerWheel recorded.
        deltaX = (steeringWheelTransform.localPosition.x - steerWheelPos.x);
        deltaY = (steeringWheelTransform.localPosition.y - steerWheelPos.y);

        // Engine volume follows the sum of the absolute offsets over 100: dx 30 and dy -40 give 70
        // / 100, so 0.7 of the global volume.
        moveMusic.volume = MyDefine.volumn * (((deltaX > 0 ? deltaX : -deltaX) + (deltaY > 0 ? deltaY : -deltaY)) / 100);
        
        // Vertical offset sets forward speed and horizontal offset sets turn rate: deltaY 50 gives
        // speed 20, and deltaX 20 gives 14 degrees per second.
        speed = deltaY * speedMax;
        rotateSpeed = deltaX * rotate_speedMax;
        // Turn rates within ±0.1 are ignored, which covers an absolute deltaX up to about 0.14.
        if (rotateSpeed < -0.1 || rotateSpeed > 0.1)
        {
            gameObject.transform.Rotate(0, rotateSpeed * Time.deltaTime, 0);
        }

        //如果冷却时间已经结束，那么应该开启开火按钮
        if (time_past < fire_delay)
        {
            time_past += Time.deltaTime;
        }
        // isFireReady makes the button get enabled once per cooldown rather than every frame.
        if (!isFireReady && time_past >= fire_delay)
        {
            isFireReady = true;
            buttonFire.isEnabled = true;
        }




        //只有开火键被按下才能开火，即时冷却时间已经到了。
        if (isFire && isFireReady)
        {
            //播放开火动画和声音

            gameObject.GetComponent<Animation>().wrapMode = WrapMode.Once;
            gameObject.GetComponent<Animation>().Play("fire");
            // Uses the volume copied from MyDefine in Awake, so later changes to the global volume
            // do not reach the firing sound.
            audioSource.volume = volume;
            audioSource.Play();

            //实例化出一个子弹
            temp_rigitbody = (Rigidbody)Instantiate(bullet, fire_positon.position, fire_positon.rotation);

            particleGunFire.GetComponent<ParticleSystem>().Play();
            particleGunSmoke.GetComponent<ParticleSystem>().Play();

            // bullet_speed is set to 80 in Start and applied along the muzzle's forward axis.
            temp_rigitbody.velocity = fire_positon.forward * bullet_speed;
            // Resetting the timer, flags and button restarts the two-second cooldown and drops the
            // consumed request.
            time_past = 0;
            isFire = false;
            isFireReady = false;
            buttonFire.isEnabled = false;
        }
    }

    void FixedUpdate()
    {
        if (MyDefine.stoped || !isSteelWheelOk)
        {
            return;
        }
        if (life <= 0)
        {
            return;
        }
        // Force is applied at the tank's own position each physics step: speed 20 gives a forward
        // force of 140, and a negative deltaY pushes backwards.
        gameObject.GetComponent<Rigidbody>().AddForceAtPosition(mTransform.forward * speed*7, mTransform.position);
    }

    //碰撞进入事件，当和敌人的子弹碰撞时，生命值减1
    void OnCollisionEnter(Collision collisionInfo)
    {
        // The life > 0 check stops hits after death from lowering life below zero or repeating the
        // game-over steps.
        if (collisionInfo.transform.tag.CompareTo("EnemyBullet") == 0 && life > 0)
        {
            //当被击中时，摄像机抖动
            cc.isDouDong = true;
            life--;
            // Only even values change the sprite, matching the pairs used in Start; at 0 the last
            // sprite stays.
            if ((life & 1) == 0 && life != 0)
            {
                //切换被击中后的状态图片
                spriteWindows.spriteName = "windows_" + (11 - life / 2);
            }

            // Smoke grows as life drops: 10000 at 2, 20000 at 1 (created if missing), 30000 at 0.
            // At 0 a new emitter is made and smokeObject points to it.
            switch (life)
            {
                case 2:
                    {
                        smokeObject = Instantiate(smoke);
                        smokeObject.transform.parent = mTransform;
                        smokeObject.transform.localPosition = new Vector3(0.025f, 0.01634782f, 0.04569746f);
                        smokeObject.GetComponent<ParticleSystem>().startSize = 10000;
                        break;
                    }
                case 1:
                    {
                        if (smokeObject != null)
                        {
                            smokeObject.GetComponent<ParticleSystem>().startSize = 20000;
                        }
                        else
                        {
                            smokeObject = Instantiate(smoke);
                            smokeObject.transform.parent = mTransform;
                            smokeObject.transform.localPosition = new Vector3(0.025f, 0.01634782f, 0.04569746f);
                            smokeObject.GetComponent<ParticleSystem>().startSize = 20000;
                        }
                        break;
                    }
                case 0:
                    {
                        smokeObject = Instantiate(smoke);
                        smokeObject.transform.parent = mTransform;
                        smokeObject.transform.localPosition = new Vector3(0.025f, 0.01634782f, 0.04569746f);
                        smokeObject.GetComponent<ParticleSystem>().startSize = 30000;
                        break;
                    }
                default: break;
            }

            //切换血量图片
            uiProgressBar.sliderValue = life * 1.0f / fullLife;
            // Setting the pause flag stops this script's Update and FixedUpdate, as well as the
            // other scripts that check the flag.
            if (life <= 0)
            {
                //显示游戏结束界面
                MyDefine.stoped = true;
                // The score is read from a SceneControl on this same object.
                int score = GetComponent<SceneControl>().score;
                if(score>hightestScore)
                {
                    PlayerPrefs.SetInt("HightestScore", score);
                }
                if (gameOverPanel!=null)
                {
                    // The interstitial and the panel placement under "Panel" both happen only when
                    // the panel prefab is assigned.
                    GameObject.FindGameObjectWithTag("Ad").GetComponent<GoogleMobileAdsDemoScript>().ShowInterstitial();
                    gameOverPanelObject = Instantiate(gameOverPanel);
                    gameOverPanelObject.transform.parent = GameObject.Find("Panel").transform;
                    gameOverPanelObject.transform.localPosition = new Vector3(0, 411, -132);
                    gameOverPanelObject.transform.localScale = new Vector3(1, 1, 1);
                }
                else
                {
                    Debug.LogError("Game Over Panel is null");
                }
                //播放游戏结束的声谱
                audioSource.clip = gameOverAudio;
                // The clip was swapped to the game-over sound above, so this source no longer
                // holds the firing sound.
                audioSource.volume = volume;
                audioSource.Play();
            }
        }
    }

    private AudioSource audioSource;

    private Transform mTransform;

    #region 我实现的新功能。为了处理新增的加血或者加导弹图标
    public void addLife(int value)
    {
        // Values over fullLife are clipped: life 20 plus 5 becomes 22.
        life += value;
        if (life > fullLife)
        {
            life = fullLife;
        }
        uiProgressBar.sliderValue = life * 1.0f / fullLife;
        // At exactly 2 the smoke, if any (a loaded game has none), is set back to its size at 2.
        // Any other result removes the smoke and the game-over panel if present.
        if (life == 2 && smokeObject != null)
        {
            smokeObject.GetComponent<ParticleSystem>().startSize = 10000;
        }
        else
        {
            if (o != null)
            {
                Destroy(o);
            }
            if (smokeObject != null)
            {
                Destroy(smokeObject);
            }
            if (gameOverPanelObject != null)
            {
                Destroy(gameOverPanelObject);
            }
        }
        // As in OnCollisionEnter, only even nonzero results change the sprite, so odd results keep
        // the current one.
        if ((life & 1) == 0 && life != 0)
        {
            //切换被击中后的状态图片
            spriteWindows.spriteName = "windows_" + (11 - life / 2);
        }

    }
    public void addMissal(int value)
    {
        // Missiles are counted by the ButtonFireDismissial found in Awake; this method only
        // forwards the value.
        missalControl.AddMissal(value);
    }
    #endregion

}
