/*
 * Drives a boss tank that hunts the player's tank, shows it as a dot on a radar overlay, and takes
 * damage from bullets and missiles. Update runs one of three state machines, chosen by dis. The
 * far approach turns toward the player over 60 frames, may fire, then drives. Wall recovery runs
 * when dis is negative. The near cycle wanders, aims and fires. OnCollisionEnter steers that
 * choice by overwriting dis and the frame counters, and each hit lowers lifeValue, speed and turn
 * rate. SetEnemy must run before Start, since Start derives the per-hit decrements from lifeValue.
 */
using UnityEngine;

public class EnemyBoss : MonoBehaviour{
	public Rigidbody bullet;	
	public GameObject tankOver;

	public GameObject fx_explosion;
	public GameObject enemyPoint;
	public GameObject missalDiaoLuo;
	public GameObject weiXiuDiaoLuo;
	
	protected Transform firePosition;
	protected GameObject ParticleGunFire;	
	protected GameObject particleGunSmoke;
	
	/// <summary>
	/// Distance threshold between the far approach and the near cycle; Start randomizes it to
	/// 30..49, since integer Random.Range excludes its upper bound.
	/// </summary>
	int WalkStrightDis = 40;
	int bulletSpeed = 25;
	
	/// <summary>
	/// Extra driving frames after the far-approach turn, one of 0, 50, ..., 250.
	/// </summary>
	int strightFramesFar;
	public int addLifeNum;
	public int addMissalNum;
	
	SceneControl sc;
	
	Transform MyTankTransform_;//对方坦克的Tansform
	Transform mTransform;
	
	protected int countFrame;
	protected int countFrame1;
	protected int countFrame2;//用于检测拐弯后贴墙的数据
	
	/// <summary>
	/// Distance used to pick Update's branch, refreshed from disMap only when a cycle ends or while
	/// driving in the far approach; collisions set it to 0.001 to force the near cycle, or to -1 to
	/// force wall recovery.
	/// </summary>
	float dis;
	int fireDistance;
	
	bool isStringWalk;
	bool isRotate;
	protected bool isFire;
	
	Vector3 speed;
	public  int lifeValue;
	public float enemySpeedz;
	Rigidbody tempRigitbody;
	public float enemyRotateSpeed;
	/// <summary>
	/// Holds degrees, not frames: the size of a wander turn, 60..90, against which angleNear
	/// accumulates the amount already turned.
	/// </summary>
	float rotateFrames;
	int walkFrames;
	float angleTo;
	float yTarget;
	float yOldAngle;
	float delt;
	float delt1;
	
	Vector3 hitPosition;
	float angleNear;
	
	float delayTime;
	float deltaSpeed;
	float deltaRotateSpeed;
	int deltaSmoke;//烟雾的冒烟速度
	
	UILabel uilabelCompoent;//更新Label,显示分数
	
	public bool isWeiXiu;//是否是维修
	public bool isMissal;//是否是炮弹区
	
	ParticleSystem ps;
	float timeFire;
	
	float rotateStep;
	int tempint;
	int tempint1;
	float angel1;
	
	float disMap;
	
	Vector3 centerPos;
	Vector3 thePointPos;
	Transform pointTransform;

	float xPos;
	float yPos;

	float length;
	float theAngle;
	
	AudioSource moveMusic;
	
	void Start () {
		sc=GameObject.FindGameObjectWithTag ("MyTank").GetComponent<SceneControl>();
		uilabelCompoent = GameObject.Find ("LabelScore").GetComponent<UILabel> ();
		MyTankTransform_=GameObject.FindGameObjectWithTag ("MyTank").transform;//对方坦克的Transform
		mTransform=gameObject.transform;//自己Transform初始化
		firePosition=mTransform.FindChild ("FX_Gun_Point").transform; 
		ParticleGunFire=firePosition.FindChild("Gun_Fire").gameObject;	
		particleGunSmoke=firePosition.FindChild ("Gun_Smoke").gameObject;
		ps=mTransform.FindChild ("FX_Smoke").GetComponent<ParticleSystem> ();		
		moveMusic = mTransform.FindChild ("Tank_root").GetComponent<AudioSource> ();
		moveMusic.volume = MyDefine.volumn;
		moveMusic.mute = false;		
		
		isStringWalk = false;
		isRotate = false;
		isFire = false;
		timeFire = 0;
		
		countFrame = 0;
		countFrame1 = 0;
		
		WalkStrightDis = 40 + Random.Range (-10, 10);
		
		dis = Vector3.Distance (MyTankTransform_.position, mTransform.position);
		// Per-hit decrements spread the base values over lifeValue - 1 hits; e.g. lifeValue 5 and
		// enemySpeedz 4 give deltaSpeed 1, so speed falls 3, 2, 1, 0 as life drops to 1, and
		// integer division makes deltaSmoke 17 / 4 = 4.
		deltaRotateSpeed = (enemyRotateSpeed / (lifeValue - 1));
		deltaSpeed = (enemySpeedz / (lifeValue - 1));
		deltaSmoke = 17 / (lifeValue - 1);
		
		centerPos = GameObject.Find ("ZhunXin").transform.localPosition;
		
		// Radar dot for this boss, parented under the Points overlay; OnCollisionEnter destroys it
		// on death.
		pointTransform = Instantiate (enemyPoint).transform;
		
		pointTransform.parent = GameObject.Find("Points").transform;		
		pointTransform.localScale = new Vector3 (8.0f, 8.0f, 1);
	}
	
	//给敌方坦克的参数赋值
	public void SetEnemy(float speed1, float rotateSpeed1, int life1){
		// speed is only assigned here, so Update's Translate calls move the boss only after a
		// SetEnemy call.
		enemySpeedz = speed1;
		speed=new Vector3 (0,0,enemySpeedz);

		enemyRotateSpeed=rotateSpeed1;
		lifeValue = life1;
	}
	
	public void SetEnemy(float speed1, float rotateSpeed1, int life1, int addMissalNum1, int addLifeNum1)
	{
		enemySpeedz = speed1;
		speed=new Vector3 (0,0,enemySpeedz);
		
		enemyRotateSpeed=rotateSpeed1;
		lifeValue = life1;
		
		addMissalNum = addMissalNum1;
		addLifeNum = addLifeNum1;
	}
	
	public void SetEnemy(float speed1, float rotateSpeed1, int life1, int addMissalNum1, int addLifeNum1, int DeltaBulletSpeed) {
		SetEnemy(speed1, rotateSpeed1, life1, addMissalNum1, addLifeNum1);
		// Adds to the default bullet speed of 25 rather than replacing it.
		bulletSpeed += DeltaBulletSpeed;
	}
	
	void Update () {
		// A paused game, or a dead boss waiting for its delayed Destroy, skips all behaviour.
		if (MyDefine.stoped || lifeValue <= 0) {
			return;
		}
		
		countFrame++;
		
		// Radar: length scales world distance by 0.625, and theAngle is the boss's bearing
		// relative to the player's heading, read by briefly turning the player tank to face the
		// boss and then restoring it; e.g. 16 units at 90° gives xPos 10, yPos 0, a dot right of
		// centre.
		disMap = Vector3.Distance (MyTankTransform_.position, mTransform.position);
		length = disMap * 0.625f;
		
		Quaternion tankRotation = MyTankTransform_.rotation;
		yOldAngle=MyTankTransform_.eulerAngles.y;
		MyTankTransform_.LookAt (mTransform);//使对方的坦克跟自己
		yTarget=MyTankTransform_.eulerAngles.y;//其y角度
		MyTankTransform_.rotation = tankRotation;//恢复其角度
		theAngle = yTarget - yOldAngle;
		
		xPos = length * Mathf.Sin(Mathf.Deg2Rad * theAngle);
		yPos = length * Mathf.Cos(Mathf.Deg2Rad * theAngle);
	
		pointTransform.localPosition = new Vector3(centerPos.x + xPos, centerPos.y + yPos, 0);
		
		// One-shot flags: each performs its action on the next Update, then clears.
		if(isStringWalk)
		{
			mTransform.Translate (speed*Time.deltaTime,Space.Self);
			isStringWalk=false;
		}
		if(isRotate)
		{
			mTransform.Rotate (0,enemyRotateSpeed*Time.deltaTime,0);
			isRotate=false;
		}
		if(isFire)
		{
			tempRigitbody=Instantiate(bullet,firePosition.position,firePosition.rotation) as Rigidbody;
			tempRigitbody.velocity=firePosition.forward*bulletSpeed;
			
			ParticleGunFire.GetComponent<ParticleSystem>().Play();
			particleGunSmoke.GetComponent<ParticleSystem>().Play();
			isFire=false;
		}
		// Far approach, timed by countFrame: frame 1 works out the turn, frames 2..61 turn, frame
		// 62 may fire, and then the boss drives until the cycle restarts with dis refreshed.
		if(dis>WalkStrightDis)
		{
			// timeFire accumulates toward 2 s; frame 62 fires only if it exceeds 2, then resets
			// it.
			if(timeFire < 2){
				timeFire += Time.deltaTime;
			}			
			if(countFrame==1)
			{
				moveMusic.volume = MyDefine.volumn / 3;
				// LookAt only measures the target yaw, the heading is restored below, and the turn
				// is spread over 60 frames by the shorter way round; e.g. yOld 350 and yTarget 10
				// differ by 340 > 180, so delt1 = (360 - 350 + 10) / 60, a total of +20° rather
				// than -340°.
				yOldAngle=mTransform.eulerAngles.y;
				mTransform.LookAt(MyTankTransform_);
				yTarget = mTransform.eulerAngles.y;
				if(yOldAngle>yTarget)
				{
					if(yOldAngle-yTarget>180)
					{
						delt1=(360-yOldAngle+yTarget)/60;
					}
					else
					{
						delt1=(yTarget-yOldAngle)/60;
					}
				}
				else
				{
					if(yTarget-yOldAngle>180)
					{
						delt1=-(yOldAngle+360-yTarget)/60;
					}
					else
					{
						delt1=(yTarget-yOldAngle)/60;
					}
				}	
				mTransform.eulerAngles=new Vector3(0,yOldAngle,0);
			}
			else if (countFrame < 62)
			{
				mTransform.Rotate (0, delt1, 0, Space.Self);	
			}
			else if (countFrame == 62)
			{
				moveMusic.volume = MyDefine.volumn;
				if(timeFire > 2) {
					tempRigitbody=Instantiate(bullet,firePosition.position,firePosition.rotation) as Rigidbody;
					tempRigitbody.velocity=firePosition.forward*bulletSpeed;
					
					ParticleGunFire.GetComponent<ParticleSystem>().Play();
					particleGunSmoke.GetComponent<ParticleSystem>().Play();
					
					gameObject.GetComponent<Animation>().wrapMode = WrapMode.Once;
					gameObject.GetComponent<Animation>().Play("fire");
					
					gameObject.GetComponent<AudioSource>().volume = MyDefine.volumn;
					gameObject.GetComponent<AudioSource>().Play();	
					timeFire = 0;
				}			
				strightFramesFar = Random.Range(0, 6) * 50;
			}
			else if(countFrame < strightFramesFar + 62)			
			{
				// dis tracks distance while driving, so once it falls within WalkStrightDis, the
				// next frame drops into the near cycle.
				dis=disMap;
				mTransform.Translate (speed*Time.deltaTime,Space.Self);			
			}
			else 
			{
				countFrame = 0;
				dis = disMap;
			}
		}
		else if(dis<0)//表明已经碰到墙壁了
		{
			if(countFrame2 < 50) {
				mTransform.Translate (-speed*Time.deltaTime,Space.Self);	
				countFrame2++;
			} else if(countFrame2 == 50) {
				// Integer Random.Range excludes 10, so the turn is 60, 70, 80 or 90 degrees; the
				// coin flip below reverses its direction.
				rotateFrames = Random.Range (6, 10) * 10;
				Debug.Log(rotateFrames);
				
				if(Random.Range(0, 2) == 1) {
					enemyRotateSpeed = enemyRotateSpeed * -1;
				}
				angleNear = 0;
				countFrame2++;
			} else if(angleNear < rotateFrames) {
				rotateStep = enemyRotateSpeed * Time.deltaTime;
				// angleNear sums the absolute yaw turned, so the test works for either sign of
				// enemyRotateSpeed.
				angleNear += rotateStep > 0?rotateStep:-rotateStep;
				mTransform.Rotate(0, rotateStep, 0);
			} else if(countFrame2 < 100) {
				mTransform.Translate (speed*Time.deltaTime,Space.Self);	
				countFrame2++;
			} else {
				countFrame2 = 0;
				// dis = 2 lands in the near branch (not negative, below WalkStrightDis), and
				// countFrame1 = walkFrames with angleNear = rotateFrames skips straight to aiming
				// at the player.
				countFrame1=walkFrames;			
				dis = 2;
				
				angleNear = rotateFrames;
			}
		}
		else
		{
			// Near cycle, stepped by countFrame1: at 0 it picks a random turn and turns until
			// angleNear reaches rotateFrames; at 1 it picks walkFrames and walks until countFrame1
			// reaches it; then it aims, fires, waits one second and refreshes dis.
			if(countFrame1 == 0)
			{
				moveMusic.volume = MyDefine.volumn / 3;
				rotateFrames = Random.Range(6, 10) * 10;
				if(Random.Range(0, 2) == 1) {
					enemyRotateSpeed = enemyRotateSpeed * -1;
				}	
				mTransform.Translate (speed*Time.deltaTime,Space.Self);	
				angleNear = 0;
				countFrame1++;
			}
			else if(angleNear < rotateFrames)
			{
				rotateStep = enemyRotateSpeed * Time.deltaTime;
				angleNear += rotateStep > 0? rotateStep: -rotateStep;
				mTransform.Rotate(0, rotateStep, 0);
			}		
			else if(countFrame1 == 1)
			{
				moveMusic.volume = MyDefine.volumn;
				// 80..190 frames; countFrame1 is already 2 when walking starts, so the walk lasts
				// walkFrames - 2 frames.
				walkFrames = Random.Range (8, 20) * 10;			
				countFrame1++;				
			}
			else if (countFrame1<walkFrames) 
			{	
		    	gameObject.GetComponent<Animation>().wrapMode=WrapMode.Once;
				gameObject.GetComponent<Animation>().Play("move");
				
				mTransform.Translate (speed*Time.deltaTime,Space.Self);	
				countFrame1++;		
			}
			else if(countFrame1==walkFrames)
			{
				moveMusic.volume = MyDefine.volumn / 3;
				yOldAngle=mTransform.eulerAngles.y;
				mTransform.LookAt(MyTankTransform_);
				yTarget = mTransform.eulerAngles.y;
				// Signed shortest turn to face the player, worked out as in the far approach but
				// undivided; the sign of enemyRotateSpeed is set to match, and delt is kept as a
				// magnitude.
				if(yOldAngle>yTarget)
				{
					if(yOldAngle-yTarget>180)
					{
						delt=(360-yOldAngle+yTarget);						
					}
					else
					{
						delt=(yTarget-yOldAngle);
					}
				}
				else
				{
					if(yTarget-yOldAngle>180)
					{
						delt=-(yOldAngle+360-yTarget);	
					}
					else
					{
						delt=(yTarget-yOldAngle);
					}
				}
				if(delt>0)
				{
					enemyRotateSpeed = enemyRotateSpeed > 0? enemyRotateSpeed: -enemyRotateSpeed;
				}
				else
				{
					enemyRotateSpeed = enemyRotateSpeed > 0? -enemyRotateSpeed: enemyRotateSpeed;
				}
				
				
				delt = (delt > 0? delt: -delt);

				mTransform.eulerAngles=new Vector3(0,yOldAngle,0);
				angel1 = 0;
				countFrame1++;
			}
			else if(angel1 < delt)
			{
				rotateStep = enemyRotateSpeed*Time.deltaTime;
				angel1 += rotateStep> 0?rotateStep: -rotateStep;
				mTransform.Rotate (0,rotateStep,0,Space.Self);
				yOldAngle=mTransform.eulerAngles.y;
				mTransform.LookAt(MyTankTransform_);
				yTarget = mTransform.eulerAngles.y;
				
				// Stops turning early once the remaining yaw is within 4°.
				if(-4 < yTarget - yOldAngle && yTarget - yOldAngle < 4) {
					angel1 = delt;
				}
				
				// LookAt is undone each frame, so only rotateStep changes the heading.
				mTransform.eulerAngles=new Vector3(0,yOldAngle,0);
			}
			else if(countFrame1 == walkFrames + 1)
			{
				tempRigitbody=Instantiate(bullet,firePosition.position,firePosition.rotation) as Rigidbody;
				tempRigitbody.velocity=firePosition.forward*bulletSpeed;
			
				ParticleGunFire.GetComponent<ParticleSystem>().Play();
				particleGunSmoke.GetComponent<ParticleSystem>().Play();
			
				gameObject.GetComponent<Animation>().wrapMode=WrapMode.Once;
				gameObject.GetComponent<Animation>().Play("fire");
			
				gameObject.GetComponent<AudioSource>().volume = MyDefine.volumn;
				gameObject.GetComponent<AudioSource>().Play();		
				delayTime = 0;
				countFrame1++;
			}
			else if(delayTime < 1)
			{
				delayTime += Time.deltaTime;
			}
			else 
			{
				countFrame1=0;
				// Re-picking the branch from the current distance lets the boss switch to the far
				// approach if the player has moved away.
				dis=disMap;
			}	
		}
	}
	
	void OnCollisionEnter(Collision collisionInfo)
	{
		if(collisionInfo.transform.tag.CompareTo("Bullet")==0 && lifeValue > 0)
		{
			sc.score += 200;
			uilabelCompoent.text = "SCORE: " + sc.score;
			
			lifeValue--;
			Transform explosionBack;
			explosionBack = Instantiate (fx_explosion).transform;
			
			// The explosion sits 15% of the way from the contact point toward the boss centre.
			explosionBack.transform.position = (mTransform.position - collisionInfo.contacts[0].point) * 0.15f + collisionInfo.contacts[0].point;
			
			// Smoke grows with each hit, so damage shows.
			ps.startSize += deltaSmoke;
			if(ps.isPlaying == false) {
				ps.Play();
			}
			
			Destroy (explosionBack.gameObject,2);
			if (lifeValue <= 0) 
			{
				// The kill counter persists in PlayerPrefs; pickups spawn only when their amounts
				// are nonzero.
				PlayerPrefs.SetInt("killNum", PlayerPrefs.GetInt("killNum", 0) + 1);
				if(addLifeNum != 0)
				{
					GameObject go = Instantiate(weiXiuDiaoLuo);
					go.transform.position = new Vector3(mTransform.position.x + 1, 1.8718f, mTransform.position.z + 1);
					go.GetComponent<WeiXiuDiaoLuo>().lifeAdd = addLifeNum;
				}
				if(addMissalNum != 0)
				{
					GameObject go = Instantiate(missalDiaoLuo);
					go.transform.position = new Vector3(mTransform.position.x - 1, 1.646652f, mTransform.position.z - 1);
					go.GetComponent<MissalDiaoLuo>().missalNum = addMissalNum;
				}
				
				Destroy (pointTransform.gameObject);

				GameObject overTank = (GameObject)Instantiate(tankOver,mTransform.position,mTransform.rotation);
				// The wreck replaces the body on screen; the boss object lingers for 2 s, with
				// Update halted and further hits ignored by the lifeValue checks.
				mTransform.FindChild("Tank_Boss").GetComponent<Renderer>().enabled = false;
				overTank.GetComponent<Animation>().Play("Take 001");
				sc.enemyNumNowInThisWave--;
				sc.CheckLevelUp();
				Destroy(overTank,1.5f);
				Destroy (gameObject,2);
			} else {
				// Shrinks the turn rate's magnitude while keeping its sign, and slows forward
				// speed.
				if(enemyRotateSpeed > 0) {
					enemyRotateSpeed -= deltaRotateSpeed;
				} else {
					enemyRotateSpeed += deltaRotateSpeed;
				}
				speed.z -= deltaSpeed;
			}
		}
		else if(collisionInfo.transform.tag.CompareTo("Missal")==0 && lifeValue > 0)
		{
			// Only a launched missile counts; contact before firing does nothing.
			if(collisionInfo.transform.gameObject.GetComponent<Missal>().isFire == false) {
				return;
			}
			// 400 points only when at least two lives remain to lose, otherwise 200 for the last
			// one.
			if(lifeValue > 1) {
				sc.score += 400;
			} else {
				sc.score += 200;
			}
			uilabelCompoent.text = "SCORE: " + sc.score;
			
			lifeValue -= 2;
			Transform explosionBack;
			explosionBack = Instantiate (fx_explosion).transform;			
			explosionBack.transform.position = (mTransform.position - collisionInfo.contacts[0].point) * 0.15f + collisionInfo.contacts[0].point;
				
			ps.startSize += deltaSmoke * 2;
			if(ps.isPlaying == false) {
				ps.Play();
			}
			
			Destroy (explosionBack.gameObject,2);
			if (lifeValue <= 0) 
			{
				PlayerPrefs.SetInt("killNum", PlayerPrefs.GetInt("killNum", 0) + 1);
				if(addLifeNum != 0)
				{
					GameObject go = Instantiate(weiXiuDiaoLuo);
					go.transform.position = new Vector3(mTransform.position.x + 1, 1.8718f, mTransform.position.z + 1);
					go.GetComponent<WeiXiuDiaoLuo>().lifeAdd = addLifeNum;
				}
				if(addMissalNum != 0)
				{
					GameObject go = Instantiate(missalDiaoLuo);
					go.transform.position = new Vector3(mTransform.position.x - 1, 1.646652f, mTransform.position.z - 1);
					go.GetComponent<MissalDiaoLuo>().missalNum = addMissalNum;
				}
				
				Destroy (pointTransform.gameObject);

				GameObject overTank = (GameObject)Instantiate(tankOver,mTransform.position,mTransform.rotation);
				mTransform.FindChild("Tank_Boss").GetComponent<Renderer>().enabled = false;
				overTank.GetComponent<Animation>().Play("Take 001");
				sc.enemyNumNowInThisWave--;		
				sc.CheckLevelUp();
				Destroy(overTank,1.5f);
				Destroy (gameObject,2);
			} else {
				if(enemyRotateSpeed > 0) {
					enemyRotateSpeed -= deltaRotateSpeed * 2;
				} else {
					enemyRotateSpeed += deltaRotateSpeed * 2;
				}
				speed.z -= deltaSpeed * 2;
			}
		}
		else if(collisionInfo.transform.tag.CompareTo("Enemy")==0)
		{
			// Bumping another enemy restarts the near cycle with a fresh random turn.
			dis = 0.001f;//设置贴墙
			countFrame1 = 0;
		}
		else if(collisionInfo.transform.tag.CompareTo("MyTank")==0)
		{
			// Bumping the player skips the turn and the walk, going straight to aim and fire.
			dis = 0.001f;//设置贴墙
			angleNear = rotateFrames;
			countFrame1 = walkFrames;
		}
		else if(collisionInfo.transform.tag.CompareTo("Terror")==0)
		{
			dis = -1;//设置马上转身冲过去
		}
	}
}
