/*
 * Drives one AI enemy tank in Unity. Every frame it moves a radar dot to match its bearing and
 * range from the player tank, then advances one of three frame-counted state machines. The cached
 * value `dis` picks the machine: far approach, backing off terrain, or near wander-turn-fire.
 * Awake caches scene objects and creates the radar dot, and the SetEnemy overloads overwrite the
 * tuning and record fullLife for scoring. Collisions feed back into the machines: bullet and
 * missile hits reduce life, add score and on death spawn drops and a wreck, while other enemies,
 * the player tank and terrain rewrite `dis` and the counters.
 */
using UnityEngine;
public class Enemy : MonoBehaviour 
{
    /// <summary>
    /// Prefab cloned for every shot, launched with velocity firePosition.forward * bulletSpeed.
    /// </summary>
    public Rigidbody bullet;
    public GameObject tankOver;
    public GameObject fx_explosion;
    /// <summary>
    /// A bullet hit removes 1 and a fired missile removes 2; once life is 0 or less, Update returns
    /// at once and the object is destroyed.
    /// </summary>
    public int life = 1;
    public int waveNow;
    public GameObject enemyPoint;
    public GameObject missalDiaoLuo;
    public GameObject weiXiuDiaoLuo;
    /// <summary>
    /// Drop amounts for the repair and missile pickups spawned on death; a value of 0 means that
    /// pickup is not spawned.
    /// </summary>
    public int addLifeNum;
    public int addMissalNum;
   
	public float enemySpeed = 30;
	public float enemyRotateSpeed = 30;
    /// <summary>
    /// Awake resets this to 80 and the six-argument SetEnemy adds to it.
    /// </summary>
    int bulletSpeed = 80;
    /// <summary>
    /// Distance threshold: when `dis` is above it the far-approach branch runs. Awake sets it to
    /// 40..59, because Random.Range(int,int) excludes its maximum.
    /// </summary>
    int WalkStrightDis;
    /// <summary>
    /// Extra straight-walk frames after the far-mode turn and shot, one of 0, 50, 100, 150, 200 or
    /// 250.
    /// </summary>
    int strightFramesFar;

    protected Transform firePosition;
    protected GameObject ParticleGunFire;
    protected GameObject particleGunSmoke;
    SceneControl sc;
    Transform MyTankTransform_;
    Transform mTransform;
    /// <summary>
    /// Frame counters for the three branches: countFrame for far approach, countFrame1 for near
    /// wander, countFrame2 for backing off a hill.
    /// </summary>
    protected int countFrame = 0;
    protected int countFrame1 = 0;
    protected int countFrame2 = 0;
    /// <summary>
    /// This is not the live distance but a cached branch selector. It is refreshed from disMap only
    /// at chosen steps. Collisions set it to 0.001 for enemy or player hits and to -1 for terrain,
    /// and the back-off ending sets it to 1.
    /// </summary>
    float dis;
    int fireDistance;
    bool isStringWalk = false;
    bool isRotate = false;
    /// <summary>
    /// These three one-shot flags each cause a single walk, turn or shot on the next Update and are
    /// then cleared.
    /// </summary>
    protected bool isFire = false;
    Vector3 speed;
    Rigidbody tempRigitbody;
    /// <summary>
    /// Holds a total turn in degrees rather than a frame count: angleNear adds up the absolute
    /// degrees turned, and the wander rotation ends once it reaches this value.
    /// </summary>
    float rotateFrames;
    /// <summary>
    /// Value of countFrame1 at which near-mode walking stops and the aim step runs.
    /// </summary>
    int walkFrames;
    float angleTo;
    float yTarget;
    float yOldAngle;
    /// <summary>
    /// delt is the absolute yaw in degrees left to turn toward the player in near mode; delt1 is
    /// the signed per-frame step used in far mode.
    /// </summary>
    float delt;
    float delt1;
    float angel1;
    Vector3 hitPosition;
    float angleNear;
    float delayTime;
    Transform FX;

    UILabel uilabelCompoent;

    /// <summary>
    /// Seconds since the last far-mode shot. It grows only while the far branch runs and stops
    /// growing once it reaches 2.
    /// </summary>
    float timeFire;
    float rotateStep;
    int tempint;
    int tempint1;

    //map related
    float disMap;
    Vector3 centerPos;
    Vector3 thePointPos;
    Transform pointTransform;
    float xPos;
    float yPos;
    float length;
    float theAngle;
    //sound
    AudioSource moveMusic;
    /// <summary>
    /// Starting life recorded by SetEnemy; the bullet scoring rules depend on it and it stays 0 if
    /// SetEnemy is never called.
    /// </summary>
    int fullLife;
	// Use this for initialization
    void Awake()
    {
        // The object tagged MyTank serves both as the SceneControl holder and as the target for
        // aiming and radar.
        sc = GameObject.FindGameObjectWithTag("MyTank").GetComponent<SceneControl>();
        uilabelCompoent = GameObject.Find("LabelScore").GetComponent<UILabel>();
        MyTankTransform_ = GameObject.FindGameObjectWithTag("MyTank").transform;
        mTransform = gameObject.transform;
        firePosition = mTransform.FindChild("FX_Gun_Point").transform;
        ParticleGunFire = firePosition.FindChild("Gun_Fire").gameObject;
        particleGunSmoke = firePosition.FindChild("Gun_Smoke").gameObject;
        moveMusic = mTransform.FindChild("Tank_root").GetComponent<AudioSource>();
        //add for sound control
        moveMusic.volume = MyDefine.volumn;
        moveMusic.mute = false;
        //end add for sound control
        //initalization
        isStringWalk = false;
        isRotate = false;
        isFire = false;
        countFrame = 0;
        countFrame1 = 0;
        countFrame2 = 0;
        timeFire = 0;
        bulletSpeed = 80;
        // Random.Range(-10, 10) gives -10..9.
        WalkStrightDis = 50 + Random.Range(-10, 10);
        // This initial distance chooses the first branch Update runs.
        dis = Vector3.Distance(MyTankTransform_.position, mTransform.position);
        speed = new Vector3(0f, 0f, enemySpeed);
        // The radar centre is ZhunXin's local position; the dot is cloned under Points at 8x scale
        // and destroyed on death.
        centerPos = GameObject.Find("ZhunXin").transform.localPosition;
        pointTransform = Instantiate(enemyPoint).transform;
        pointTransform.parent = GameObject.Find("Points").transform;
        pointTransform.localScale = new Vector3(8f, 8f, 1f);
    }

    /// <summary>
    /// The speed vector is rebuilt here because it is not derived from enemySpeed automatically.
    /// fullLife is taken from the new life so scoring matches it.
    /// </summary>
    public void SetEnemy(float speed1, float rotateSpeed1, int life1)
    {
        enemySpeed = speed1;
        speed = new Vector3(0f, 0f, enemySpeed);
        enemyRotateSpeed = rotateSpeed1;
        life = life1;
        fullLife = life;
    }

    public void SetEnemy(float speed1, float rotateSpeed1, int life1, int addMissalNum1, int addLifeNum1)
    {
        enemySpeed = speed1;
        speed = new Vector3(0f, 0f, enemySpeed);
        enemyRotateSpeed = rotateSpeed1;
        life = life1;
        addLifeNum = addLifeNum1;
        addMissalNum = addMissalNum1;
        fullLife = life;
    }

    /// <summary>
    /// Delegates to the five-argument overload and then adds to bulletSpeed. Repeated calls keep
    /// adding, since only Awake resets bulletSpeed.
    /// </summary>
    public void SetEnemy(float speed1, float rotateSpeed1, int life1, int addMissalNum1, int addLifeNum1,int DeltaBulletSpeed)
    {
        SetEnemy(speed1,rotateSpeed1,life1,addMissalNum1,addLifeNum1);
        bulletSpeed += DeltaBulletSpeed;
    }

	// Update is called once per frame
	void Update () 
    {
        if (MyDefine.stoped || life <= 0)
            return;
        countFrame++;
        //---map---
        disMap = Vector3.Distance(MyTankTransform_.position, mTransform.position);
        length = disMap * 0.625f;
        Quaternion tankRotation = MyTankTransform_.rotation;
        yOldAngle = MyTankTransform_.eulerAngles.y;//record the we angle
        // Aims the player tank at this enemy only to read the yaw, then restores its rotation in
        // the same frame, so theAngle is the enemy's bearing relative to the player's heading.
        MyTankTransform_.LookAt(mTransform);
        yTarget = MyTankTransform_.eulerAngles.y;
        MyTankTransform_.rotation = tankRotation;
        theAngle = yTarget - yOldAngle;
        // Sin gives x and cos gives y, so "ahead" maps to radar up. An enemy 40 units away at +90°
        // appears 25 units right of centre, with y about 0.
        xPos = length * Mathf.Sin(Mathf.Deg2Rad * theAngle);
        yPos = length * Mathf.Cos(Mathf.Deg2Rad * theAngle);
        pointTransform.localPosition = new Vector3(centerPos.x + xPos, centerPos.y + yPos, -10);
        //---map---

        //nomal walk
        if (isStringWalk)
        {
            mTransform.Translate(speed * Time.deltaTime, Space.Self);
            isStringWalk = false;
        }
        //nomal rotate
        if (isRotate)
        { 
            mTransform.Rotate(0, enemyRotateSpeed * Time.deltaTime, 0);
            isRotate = false;
        }
        //singal shell fire
        if (isFire)
        {
            tempRigitbody = (Rigidbody)Instantiate(bullet, firePosition.position, firePosition.rotation);
            tempRigitbody.velocity = firePosition.forward * bulletSpeed;
            ParticleGunFire.GetComponent<ParticleSystem>().Play();
            particleGunSmoke.GetComponent<ParticleSystem>().Play();
            gameObject.GetComponent<Animation>().wrapMode = WrapMode.Once;
            gameObject.GetComponent<Animation>().Play("fire");
            //add for sound control
            gameObject.GetComponent<AudioSource>().volume = MyDefine.volumn;
            gameObject.GetComponent<AudioSource>().Play();
            //end add for sound control
            isFire = false;
        }

        //walk behavior -----------------------------------
        //-------------------------------------------------
        //case 1: in the distance
        if (dis > WalkStrightDis)
        {
            //for fire behavior
            if (timeFire < 2)
                timeFire += Time.deltaTime;
            //calc the angel to rotate that can make a far sight of the enemy
            if (countFrame == 1)
            {
                moveMusic.volume = MyDefine.volumn;
                yOldAngle = mTransform.eulerAngles.y;//record the we angle
                mTransform.LookAt(MyTankTransform_);
                yTarget = mTransform.eulerAngles.y;
                //caculate the rotate angle---with check
                if (yOldAngle > yTarget)
                {
                    if ((yOldAngle - yTarget) > 180)
                        delt1 = (360 - yOldAngle + yTarget) / 60;
                    else
                        delt1 = (yTarget - yOldAngle) / 60;
                }
                else
                {
                    if ((yTarget - yOldAngle) > 180)
                        delt1 = -(yOldAngle + 360 - yTarget) / 60;
                    else
                        delt1 = (yTarget - yOldAngle) / 60;
                }
                //get the oldAngle back
                mTransform.eulerAngles = new Vector3(0, yOldAngle, 0);
            }
            //rotate the enemy
            else if (countFrame < 62)
            {
                // Frames 2..61 each apply a fixed number of degrees per frame, not scaled by
                // deltaTime.
                mTransform.Rotate(0, delt1, 0, Space.Self);
            }
            //fire a bullet then check
            else if (countFrame == 62)
            {
                // Fires only if more than 2 seconds have passed since the last far-mode shot;
                // either way a random straight-walk length is then chosen.
                if (timeFire > 2)
                {
                    tempRigitbody = (Rigidbody)Instantiate(bullet, firePosition.position, firePosition.rotation);
                    tempRigitbody.velocity = firePosition.forward * bulletSpeed;
                    ParticleGunFire.GetComponent<ParticleSystem>().Play();
                    particleGunSmoke.GetComponent<ParticleSystem>().Play();
                    gameObject.GetComponent<Animation>().wrapMode = WrapMode.Once;       
                    gameObject.GetComponent<Animation>().Play("fire");
                    //add for sound control
                    gameObject.GetComponent<AudioSource>().volume = MyDefine.volumn;
                    gameObject.GetComponent<AudioSource>().Play();
                    timeFire = 0;
                    //end add for sound control
                }
                strightFramesFar = Random.Range(0, 6) * 50;    
            }
                //walk strighty for a distance
            else if (countFrame < 62 + strightFramesFar)
            {
                // Refreshing `dis` on every walking frame lets the near branch take over as soon
                // as the tank is within WalkStrightDis.
                dis = disMap;
                mTransform.Translate(speed * Time.deltaTime, Space.Self);
            }
            else
            {
                // Restarting at 0 makes the next frame count 1, which recomputes the turn toward
                // the player.
                countFrame = 0;
                dis = disMap;//enwalk when distance long walk far and then near or just stop do something then walk
            }
        }
        //case 2: the enemy hit a hill, that is when dis < 0
        //back up, turn away with the move sound at nearly 1/3, then go on
        //-----------------------
        else if (dis < 0)
        {
            //back up
            if (countFrame2 < 50)
            {
                // Reverses for 50 frames while countFrame2 runs 0..49; the volume check is on 1
                // because 0 is consumed by the first reverse frame.
                if (countFrame2 == 1)
                    moveMusic.volume = MyDefine.volumn;
                mTransform.Translate(-speed * Time.deltaTime, Space.Self);
                countFrame2++;
            }
                //1. pre rotate
            else if (countFrame2 == 50)
            {
                moveMusic.volume = MyDefine.volumn / 3.0f;//change the sound volume
                // Picks a turn of 70, 80 or 90 degrees. It flips the sign of enemyRotateSpeed half
                // the time, and the flip persists into later turns.
                rotateFrames = Random.Range(7, 10) * 10;
                if (Random.Range(0, 2) == 1)
                    enemyRotateSpeed = enemyRotateSpeed * -1;
                angleNear = 0f;
                countFrame2++;
            }
                //2. rotate 
            else if (angleNear < rotateFrames)
            {
                rotateStep = enemyRotateSpeed * Time.deltaTime;
                angleNear += rotateStep > 0 ? rotateStep : -rotateStep;
                mTransform.Rotate(0, rotateStep, 0);
            }
                //3. go back
            else if (countFrame2 < 100)
            {
                // This check cannot match, because countFrame2 is already 51 after the pre-rotate
                // step and only increments here; the volume is restored at the next near-mode walk
                // start instead.
                if (countFrame2 == 51)
                    moveMusic.volume = MyDefine.volumn;//change the sound volume
                // Drives forward for frames 51..99, which is 49 frames.
                mTransform.Translate(speed * Time.deltaTime, Space.Self);
                countFrame2++;
            }
            else//enwalk when distance long walk far and then near or just stop do something then walk
            {
                countFrame2 = 0;
                // Setting countFrame1 to walkFrames, with angleNear already at or past
                // rotateFrames, makes the near branch go straight to aiming and firing. If
                // walkFrames was never set it is 0, and a new wander turn starts instead. Setting
                // dis to 1 selects the near branch.
                countFrame1 = walkFrames;
                dis = 1;
            }
        }
        //case 3------
        else  
        {
            //for rotate
            if (countFrame1 == 0)
            {
                // Starts a wander turn of 60, 70, 80 or 90 degrees in a random direction, with
                // quieter engine sound.
                rotateFrames = Random.Range(6, 10) * 10;
                if (Random.Range(0, 2) == 1)
                    enemyRotateSpeed = enemyRotateSpeed * -1;
                angleNear = 0f;
                countFrame1++;
                moveMusic.volume = MyDefine.volumn / 3.0f;//change the sound volume
            }
            //rotate
            else if (angleNear < rotateFrames)
            {
                rotateStep = enemyRotateSpeed * Time.deltaTime;
                angleNear += rotateStep > 0 ? rotateStep : -rotateStep;
                mTransform.Rotate(0, rotateStep, 0);
            }
            else if (countFrame1 == 1)
            {
                // Walk length 90..200 frames. Walking covers countFrame1 values 2 to walkFrames-1.
                walkFrames = Random.Range(9, 21) * 10;
                moveMusic.volume = MyDefine.volumn;//change the sound volume
                countFrame1++;
            }
                //for walk
            else if (countFrame1 < walkFrames)
            {
                // Restarts the one-shot move animation on every walking frame.
                gameObject.GetComponent<Animation>().wrapMode = WrapMode.Once;       
                gameObject.GetComponent<Animation>().Play("move");
                mTransform.Translate(speed * Time.deltaTime, Space.Self);
                countFrame1++;
            }
                //rotate to we and fire to we calc
            else if (countFrame1 == walkFrames)
            {
                moveMusic.volume = MyDefine.volumn / 3.0f;//change the sound volume
                yOldAngle = mTransform.eulerAngles.y;//record the we angle
                mTransform.LookAt(MyTankTransform_);
                yTarget = mTransform.eulerAngles.y;
                //caculate the rotate angle---with check
                if (yOldAngle > yTarget)
                {
                    if ((yOldAngle - yTarget) > 180)
                        delt = 360 - yOldAngle + yTarget;
                    else
                        delt = yTarget - yOldAngle;
                }
                else
                {
                    if ((yTarget - yOldAngle) > 180)
                        delt = -(yOldAngle + 360 - yTarget);
                    else
                        delt = yTarget - yOldAngle;
                }
                //caculate the rotate direction
                if (delt > 0)
                    enemyRotateSpeed = enemyRotateSpeed > 0 ? enemyRotateSpeed : -enemyRotateSpeed;
                else
                    enemyRotateSpeed = enemyRotateSpeed > 0 ? -enemyRotateSpeed : enemyRotateSpeed;
                //delt must greater than 0
                delt = delt > 0 ? delt : -delt;
                //get the oldAngle back
                mTransform.eulerAngles = new Vector3(0, yOldAngle, 0);
                angel1 = 0f;
                tempint1 = walkFrames;
                //fire time calc
                countFrame1++;
            }
                //rotate to we
            else if (angel1 < delt)
            {
                // Turns by enemyRotateSpeed per second until the accumulated absolute angle
                // reaches delt. It may overshoot by up to one frame's step.
                rotateStep = enemyRotateSpeed * Time.deltaTime;
                angel1 += rotateStep > 0 ? rotateStep : -rotateStep;
                mTransform.Rotate(0, rotateStep, 0, Space.Self);
            }
                //fire a bullet then check
            else if (countFrame1 == tempint1 + 1)
            {
                tempRigitbody = (Rigidbody)Instantiate(bullet, firePosition.position, firePosition.rotation);
                tempRigitbody.velocity = firePosition.forward * bulletSpeed;
                ParticleGunFire.GetComponent<ParticleSystem>().Play();
                particleGunSmoke.GetComponent<ParticleSystem>().Play();
                gameObject.GetComponent<Animation>().wrapMode = WrapMode.Once;
                gameObject.GetComponent<Animation>().Play("fire");
                //add for sound control
                gameObject.GetComponent<AudioSource>().volume = MyDefine.volumn;
                gameObject.GetComponent<AudioSource>().Play();
                //end add for sound control
                moveMusic.volume = 0f;
                delayTime = 0f;
                countFrame1++;
            }
            else if (delayTime < 1.5f)
            {
                delayTime += Time.deltaTime;
            }
            else
            {
                // Restarts the wander cycle; refreshing `dis` may switch to the far branch.
                countFrame1 = 0;
                dis = disMap;//enwalk when distance long walk far and then near or just stop do something then walk
            }
        }
    }

    //enemy related
    void OnCollisionEnter(Collision collisionInfo)
    {
        // The life > 0 guard stops hits on an already destroyed tank from scoring again.
        if (collisionInfo.transform.tag.CompareTo("Bullet") == 0 && life > 0)
        {
            //score++
            if (fullLife < 2)
                sc.score += 200;
            else 
            {
                if(life == 2)
                    sc.score += 300;
                if (life == 1)
                    sc.score += 100;
            }
            //score++
            life--;
            uilabelCompoent.text = "SCORE: " + sc.score;
            FX = Instantiate(fx_explosion).transform;
            //FX_Exposion for enemy position adjust
            FX.transform.position = (mTransform.position - collisionInfo.contacts[0].point) * 0.15f +
                collisionInfo.contacts[0].point;
            //FX_Exposion
            if (!mTransform.FindChild("FX_Smoke").GetComponent<ParticleSystem>().isPlaying)
                mTransform.FindChild("FX_Smoke").GetComponent<ParticleSystem>().Play();
            else
                mTransform.FindChild("FX_Smoke").GetComponent<ParticleSystem>().startSize *= 2;
            Destroy(FX.gameObject, 2f);
            //FX_Exposion
            if (life <= 0)
            {
                // Adds one to a kill count stored in PlayerPrefs across sessions.
                PlayerPrefs.SetInt("killNum", PlayerPrefs.GetInt("killNum", 0) + 1);
                //add for diaoluo
                if (addLifeNum != 0)
                {
                    GameObject weiXiu = Instantiate(weiXiuDiaoLuo);
                    // Pickups are placed at fixed heights, offset one unit diagonally to either
                    // side of the tank.
                    weiXiu.transform.position = new Vector3(mTransform.position.x + 1,1.8718f,mTransform.position.z+1);
                    weiXiu.GetComponent<WeiXiuDiaoLuo>().lifeAdd = addLifeNum;
                }
                if (addMissalNum != 0)
                {
                    GameObject missal = Instantiate(missalDiaoLuo);
                    missal.transform.position = new Vector3(mTransform.position.x - 1, 1.646652f, mTransform.position.z - 1);
                    missal.GetComponent<MissalDiaoLuo>().missalNum = addMissalNum;
                }
                //end add for diaoluo

                GameObject overTank = (GameObject)Instantiate(tankOver, mTransform.position, mTransform.rotation);
                //delete the tank_down further
                mTransform.FindChild("Tank01").GetComponent<Renderer>().enabled = false;
                //delete the tank_down further
                //play the end piece
                overTank.GetComponent<Animation>().Play("Take 001");
                //play the end piece
                sc.enemyNumNowInThisWave -= 1;
                //check whether the level up
                sc.CheckLevelUp();
                //destroy all
                Destroy(overTank, 1.5f);
                Destroy(this.gameObject, 2f);
                // The radar dot is removed at once rather than on a delay.
                Destroy(pointTransform.gameObject);
                //destroy all
            }
            else
            {
                // A surviving tank slows to 67% of its driving and turning speed, for example 30
                // to 20.1, and the speed vector is rebuilt.
                enemySpeed = enemySpeed * 0.67f;
                speed = new Vector3(0f, 0f, enemySpeed);
                enemyRotateSpeed = enemyRotateSpeed * 0.67f;
            }
        }
        //fall down begin--missal hit
        else if (collisionInfo.transform.tag.CompareTo("Missal") == 0 && life > 0)
        {
            // A missile whose isFire is false is ignored completely: no score and no damage.
            if (!collisionInfo.transform.gameObject.GetComponent<Missal>().isFire)
                return;
            // Score uses life before the 2-point loss. Life can go below zero, and any value of 0
            // or less counts as a kill.
            if (life > 1)
                sc.score += 400;
            else
                sc.score += 200;
            uilabelCompoent.text = "SCORE: " + sc.score;
            life -= 2;
            FX = Instantiate(fx_explosion).transform;
            //FX_Exposion for enemy position adjust
            FX.transform.position = (mTransform.position - collisionInfo.contacts[0].point) * 0.15f +
                collisionInfo.contacts[0].point;
            //FX_Exposion
            if (!mTransform.FindChild("FX_Smoke").GetComponent<ParticleSystem>().isPlaying)
                mTransform.FindChild("FX_Smoke").GetComponent<ParticleSystem>().Play();
            else
                mTransform.FindChild("FX_Smoke").GetComponent<ParticleSystem>().startSize *= 2;
            Destroy(FX.gameObject, 2f);
            //FX_Exposion
            if (life <= 0)
            {
                PlayerPrefs.SetInt("killNum", PlayerPrefs.GetInt("killNum", 0) + 1);

                //add for diaoluo
                if (addLifeNum != 0)
                {
                    GameObject weiXiu = Instantiate(weiXiuDiaoLuo);
                    weiXiu.transform.position = new Vector3(mTransform.position.x + 1, 1.8718f, mTransform.position.z + 1);
                    weiXiu.GetComponent<WeiXiuDiaoLuo>().lifeAdd = addLifeNum;
                }
                if (addMissalNum != 0)
                {
                    GameObject missal = Instantiate(missalDiaoLuo);
                    missal.transform.position = new Vector3(mTransform.position.x - 1, 1.646652f, mTransform.position.z - 1);
                    missal.GetComponent<MissalDiaoLuo>().missalNum = addMissalNum;
                }
                //end add for diaoluo

                GameObject overTank = (GameObject)Instantiate(tankOver, mTransform.position, mTransform.rotation);
                //delete the tank_down further
                mTransform.FindChild("Tank01").GetComponent<Renderer>().enabled = false;
                //delete the tank_down further
                //play the end piece
                overTank.GetComponent<Animation>().Play("Take 001");
                //play the end piece
                sc.enemyNumNowInThisWave -= 1;
                //check whether the level up
                sc.CheckLevelUp();
                //destroy all
                Destroy(overTank, 1.5f);
                Destroy(this.gameObject, 2f);
                Destroy(pointTransform.gameObject);
                //destroy all
            }
        }
        //enemy and enemy hit treat like a stone wall
        else if (collisionInfo.transform.tag.CompareTo("Enemy") == 0)
        {
            // Another enemy is treated like a wall. A small positive dis selects the near branch
            // and countFrame1 = 0 starts a fresh wander turn.
            dis = 0.001f;
            countFrame1 = 0;
        }
        //enemy and player tank hit, caution the rotate behavior
        else if (collisionInfo.transform.tag.CompareTo("MyTank") == 0)
        {
            // Hitting the player skips the wander turn and goes straight to aiming. angleNear at
            // rotateFrames ends the rotation check, and countFrame1 at walkFrames selects the aim
            // step.
            dis = 0.001f;
            angleNear = rotateFrames;
            countFrame1 = walkFrames;
        }
        else if (collisionInfo.transform.tag.CompareTo("Terror") == 0)
        {
            // Terrain selects the back-off branch; countFrame2 continues from its current value,
            // which is 0 after a completed back-off.
            dis = -1;
            Debug.Log("small enemy hit hill");
        }
    }
}
