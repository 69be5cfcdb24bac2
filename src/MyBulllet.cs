/*
 * Drives a fired shell: it plays its sound on spawn, creates a marker under the "Points" object,
 * and each frame places that marker around the "ZhunXin" position by the shell's distance and
 * bearing from the "MyTank" object. The marker is removed after three seconds or on impact. On
 * impact the shell also hides, stops colliding and is destroyed three seconds later.
 */
using UnityEngine;

public class MyBulllet : MonoBehaviour {

	public GameObject enemyPoint;
	
	private float volumn1;
	private Transform mTransform;
	private Transform MyTankTransform_;
	private float disMap;
	private Vector3 centerPos;
	private Vector3 thePointPos;
	private Transform pointTransform;
	private float xPos,yPos;
	private float length;
	private float theAngle;
	private float yTarget,yOldAngle;
	private float timeToDestoryMapPoint;
	
	private AudioSource moveMusic;
/*发射出的子弹类*/
	void Start () {

		// The volume is cached so the collision handler can scale it again later.
		volumn1 = MyDefine.volumn;
		gameObject.GetComponent<AudioSource>().volume = volumn1;
		gameObject.GetComponent<AudioSource>().Play();
		mTransform = gameObject.transform;
		
		MyTankTransform_ = GameObject.FindGameObjectWithTag("MyTank").transform;
		
		//为要显示对象标记添足锚点的初始位置
		centerPos = GameObject.Find("ZhunXin").transform.localPosition;
			
		// One marker is made per shell, and later code checks it for null because it may already
		// be destroyed.
		pointTransform = Instantiate(enemyPoint).transform;
		
		pointTransform.parent = GameObject.Find("Points").transform;
	    pointTransform.localScale = new Vector3(4.0f,4.0f,1);
		
		timeToDestoryMapPoint = 0.0f;
		
		moveMusic = gameObject.transform.FindChild("Bullet").GetComponent<AudioSource>();
		moveMusic.volume = MyDefine.volumn;
	}
	
	void Update () {
		
		//动态计算子弹与主坦克的距离
		disMap = Vector3.Distance(MyTankTransform_.position,mTransform.position);
		
		//动态计算那条直线的长度
		length = disMap * 0.625f;
   
        // The tank is briefly turned to face the shell so the bearing can be read as a yaw, then
        // its saved rotation is restored in the same frame, so its visible heading does not
        // change.
        Quaternion tankRotation = MyTankTransform_.rotation;
        yOldAngle = MyTankTransform_.eulerAngles.y;

        MyTankTransform_.LookAt(mTransform);

        yTarget = MyTankTransform_.eulerAngles.y;

        MyTankTransform_.rotation = tankRotation;

        // Example: a tank yaw of 350 and a facing yaw of 30 give -320, whose sine and cosine equal
        // those of 40, so no wrapping is needed.
        theAngle = yTarget - yOldAngle;
		
		// With disMap 16, length is 10, so at angle 90 the marker sits 10 units right of center,
		// and at 0 it sits 10 units above.
		xPos = length * Mathf.Sin(Mathf.Deg2Rad * theAngle);
		
		yPos = length * Mathf.Cos(Mathf.Deg2Rad * theAngle);
		
		if(pointTransform!=null)
		{
		   pointTransform.localPosition = new Vector3(centerPos.x+xPos,centerPos.y+yPos,0);
		}
		
		//子弹标记存在超时处理
		timeToDestoryMapPoint+=Time.deltaTime;
		// After three seconds the marker is destroyed, and later frames skip it because the null
		// check then fails.
		if(timeToDestoryMapPoint>3.0f && pointTransform!=null)
		{
		   Destroy(pointTransform.gameObject);
		}
	}
	
	/*
		子弹与坦克碰撞时，中断碰撞，并且在3秒后销毁此游戏对象
	*/
	void OnCollisionEnter(Collision collisionInfo)   
	{
	    if( collisionInfo.transform.tag.CompareTo("Terror") == 0)   
	   {
	     gameObject.GetComponent<AudioSource>().volume = volumn1*0.6f;
	   }
	   else
	   {
	     gameObject.GetComponent<AudioSource>().volume = volumn1;
	   }

		gameObject.GetComponent<AudioSource>().Play();

		mTransform.FindChild("Bullet").transform.FindChild("bullet").GetComponent<Renderer>().enabled = false;
		mTransform.FindChild("Bullet").transform.FindChild("bullet_light").GetComponent<Renderer>().enabled = false;
		
		// Disabling the collider stops repeated hits while the object lingers.
		gameObject.GetComponent<Collider>().enabled = false;
		
		if(pointTransform !=null)
		{
		   Destroy(pointTransform.gameObject);
		}

		// The object stays for three seconds, so its AudioSource can go on playing the impact
		// sound.
		Destroy(gameObject,3.0f);
		
	 }
	
}
