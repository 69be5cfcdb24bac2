/*
 * Missile pickup that EnemyBoss drops when it dies. It shows a radar dot computed the same way as
 * the boss's. It vanishes together with that dot after 12 s. On trigger contact with the player
 * tank it removes itself and grants missalNum missiles through Tank.addMissal.
 */
using UnityEngine;

public class MissalDiaoLuo : MonoBehaviour {
	public int missalNum;
	public GameObject enemyPoint;
	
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
	
	Transform mTransform;
	
	float timeToDispear;
	
	// Use this for initialization
	void Start () {		
		timeToDispear = 0;
		mTransform = gameObject.transform;
		
		MyTankTransform_=GameObject.FindGameObjectWithTag ("MyTank").transform;//对方坦克的Transform
		
		centerPos = GameObject.Find ("ZhunXin").transform.localPosition;
		pointTransform = Instantiate (enemyPoint).transform;
		
		pointTransform.parent = GameObject.Find("Points").transform;		
		pointTransform.localScale = new Vector3 (4f, 4f, 1f);
	}
	
	// Update is called once per frame
	void Update () {
		timeToDispear += Time.deltaTime;
		// The radar dot is parented under Points, not under this object, so it has to be destroyed
		// separately.
		if(timeToDispear > 12) {
			Destroy(gameObject);
			if(pointTransform != null) {
				Destroy(pointTransform.gameObject);
			}
			return;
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
	}
	
	void OnTriggerEnter(Collider other)
	{
		if(other.gameObject.tag == "MyTank")
		{
			Destroy(gameObject);
			if(pointTransform != null) {
				Destroy(pointTransform.gameObject);
			}
			// Destroy takes effect at frame end, so MyTankTransform_ is still usable for the
			// grant.
			MyTankTransform_.GetComponent<Tank>().addMissal(missalNum);
		}
	}
}
