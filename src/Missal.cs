/*
 * Homing missile that sits idle until isFire is set, then accelerates from the player tank's
 * current speed, locks once onto the nearest enemy ahead and steers toward it ever more sharply.
 * Like the boss, it keeps a radar dot, which is removed after 4 s or on impact. Once fired, any
 * collision plays the explosion sound, hides and disables the missile and destroys it after 3 s,
 * while EnemyBoss reads isFire to decide whether the hit counts.
 */
using UnityEngine;

public class Missal : MonoBehaviour {
	public GameObject tx;
	public GameObject enemyPoint;
	
	public AudioClip audioClipExplore;
	public bool isFire;
	public float volumn1;
	
	private float speed;
	private float a;
	private Transform mTransform;
	
	private bool isFindTarget;
	private Transform targetTransform;
	
	Quaternion rotation1;	
	float damping;
	Vector3 offset ;
	
	Transform MyTankTransform_;//对方坦克的Tansform

	float disMap;
	
	Vector3 centerPos;
	Vector3 thePointPos;
	Transform pointTransform;
	
	float xPos;
	float yPos;
	float length;
	float theAngle;
	float yTarget;
	float yOldAngle;
	
	float timeToDestoryMapPoint;

	private bool isInitilSpeed;
	// Use this for initialization
	void Awake () {
		speed = 0;
		isInitilSpeed = false;
		a = 20;
		volumn1 = MyDefine.volumn;
		gameObject.GetComponent<AudioSource>().volume = volumn1;
		isFire = false;
		isFindTarget = false;
		damping = 0;
		offset = new Vector3(0, 1.6f, 0);
		timeToDestoryMapPoint = 0;
	}
	
	void Start()
	{
		mTransform = gameObject.transform;
		tx = mTransform.FindChild ("FX_BulletSmoke").gameObject;
		
		MyTankTransform_=GameObject.FindGameObjectWithTag ("MyTank").transform;//对方坦克的Transform
		
		centerPos = GameObject.Find ("ZhunXin").transform.localPosition;
		pointTransform = Instantiate (enemyPoint).transform;
		
		pointTransform.parent = GameObject.Find("Points").transform;		
		pointTransform.localScale = new Vector3 (4.0f, 4.0f, 1);
	}
	
	// Update is called once per frame
	void Update () {
		if(isFire == false) {
			return;
		}	
		
		if(isInitilSpeed == false) {
			// Starts at the launching tank's speed; a = 20 then adds 20 units/s for each second of
			// flight.
			speed = MyTankTransform_.gameObject.GetComponent<Tank>().speed;
			isInitilSpeed = true;
		}
		
		timeToDestoryMapPoint += Time.deltaTime;
		if(timeToDestoryMapPoint > 4 && pointTransform != null) {
			Destroy(pointTransform.gameObject);
		}
		
		disMap = Vector3.Distance (MyTankTransform_.position, mTransform.position);
		length = disMap * 0.625f;
		
		Quaternion tankRotation = MyTankTransform_.rotation;
		yOldAngle = MyTankTransform_.eulerAngles.y;
		MyTankTransform_.LookAt(mTransform);
		yTarget = MyTankTransform_.eulerAngles.y;
		MyTankTransform_.rotation = tankRotation;
		
		theAngle = yTarget - yOldAngle;
		
		xPos = length * Mathf.Sin(Mathf.Deg2Rad * theAngle);
		yPos = length * Mathf.Cos(Mathf.Deg2Rad * theAngle);
		
		if(pointTransform != null) {
			pointTransform.localPosition = new Vector3(centerPos.x + xPos, centerPos.y + yPos, 0);
		}
		
		if(GetComponent<AudioSource>().isPlaying == false) {
			GetComponent<AudioSource>().Play();
		}
		
		speed += Time.deltaTime * a;
		mTransform.GetComponent<Rigidbody>().velocity=mTransform.forward * speed;
		
		// The target is chosen once, on the first fired frame, and kept even if it later leaves
		// the forward cone.
		if(isFindTarget == false)
		{
			FindTarget();
			isFindTarget = true;
		}
		if(targetTransform!=null)
		{
			// damping rises by 0.2 each frame, so the Slerp fraction grows and the turn tightens;
			// offset aims 1.6 units above the target's pivot.
			damping += 0.2f;
			rotation1=Quaternion.LookRotation(targetTransform.position + offset - mTransform.position);
			mTransform.rotation=Quaternion.Slerp(mTransform.rotation,rotation1,Time.deltaTime*damping);
		}
	}
	
	void FindTarget()
	{
		GameObject[] enemiesInMap=GameObject.FindGameObjectsWithTag("Enemy");
		int maxE=enemiesInMap.Length;
		float distance=100000;
		float getD=0;
		int index=-1;
		if(maxE==0)
		{
			targetTransform=null;
			return;
		}
		for(int i=0;i<maxE;i++)
		{
			Vector3 baseV=(enemiesInMap[i].transform.position-mTransform.position).normalized;
			Vector3 forwardV=mTransform.forward;
			// A dot product of unit vectors below 0.5 means more than 60° off the nose, so only
			// enemies within a 120° cone ahead qualify, and the nearest of those wins.
			if(baseV.x*forwardV.x+baseV.y*forwardV.y+baseV.z*forwardV.z<0.5)
			{
				continue;
			}
			getD=Vector3.Distance(mTransform.position,enemiesInMap[i].transform.position);
			if(getD<distance)
			{
				distance=getD;
				index=i;
			}
		}
		if(index==-1)
			targetTransform=null;
		else
			targetTransform=enemiesInMap[index].transform;
	}
	
	void OnCollisionEnter(Collision collisionInfo)
	{
		if(isFire)
		{
			gameObject.GetComponent<AudioSource>().clip = audioClipExplore;
			
			// A hit on Terror plays the explosion at 60% volume.
			if(collisionInfo.transform.tag.CompareTo("Terror") == 0) {
				gameObject.GetComponent<AudioSource>().volume = volumn1 * 0.6f;
			} else {
				gameObject.GetComponent<AudioSource>().volume = volumn1;
			}
			
			gameObject.GetComponent<AudioSource>().Play();			
			gameObject.GetComponent<Renderer>().enabled = false;
			
			gameObject.GetComponent<Collider>().enabled = false;
			// Update stops, or it would restart the explosion sound; isFire stays for the enemy hit.
			enabled = false;
		
			if(pointTransform != null) {
				Destroy(pointTransform.gameObject);
			}			
			Destroy(gameObject,3);
		}
	}
}
