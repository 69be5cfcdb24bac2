/*
 * A repair pickup that lasts twelve seconds and keeps a marker for itself under the "Points"
 * object. Each frame it places the marker around the "ZhunXin" centre at 0.625 of the world
 * distance to the tank, at the pickup's bearing relative to the tank's heading. When the player
 * tank enters its trigger, it removes the marker and itself and calls addLife(lifeAdd) on the
 * tank.
 */
using UnityEngine;

public class WeiXiuDiaoLuo : MonoBehaviour {
    public int lifeAdd;
    public GameObject enemyPoint;
    private Transform MyTankTransform_;
    private float disMap;
    private Vector3 centerPos;
    private Vector3 thePointPos;
    private Transform pointTransform;
    private float xPos;
    private float yPos;
    private float length;

    private float theAngle;
    private float yTarget;
    private float yOldAngle;
    private Transform mTransform;

    private float timeToDispear; 

	void Start ()
    {
        timeToDispear = 0;
        mTransform = gameObject.transform;
        MyTankTransform_ = GameObject.FindGameObjectWithTag("MyTank").transform;
        centerPos = GameObject.Find("ZhunXin").transform.localPosition;
        //这里的pointTransform不能随着窗口变化而变化
        pointTransform = Instantiate(enemyPoint).transform;
        pointTransform.parent = GameObject.Find("Points").transform;
        pointTransform.localScale=new Vector3(4,4,1);

        
    }
	
	void Update () 
    {
        timeToDispear += Time.deltaTime;
        // On expiry both the pickup and its marker are removed, and the return skips positioning a
        // marker that is being destroyed.
        if(timeToDispear>12)
        {
            Destroy(gameObject);
            if(pointTransform!=null)
            {
                Destroy(pointTransform.gameObject);
            }
            return;
        }
        disMap = Vector3.Distance(MyTankTransform_.position,mTransform.position);
        // A distance of 80 gives a marker 50 units from the centre.
        length =  disMap*0.625f;

            // The tank is briefly turned to face the pickup to read the bearing, then restored.
            Quaternion tankRotation = MyTankTransform_.rotation;
            yOldAngle = MyTankTransform_.eulerAngles.y;

            MyTankTransform_.LookAt(mTransform);
            yTarget = MyTankTransform_.eulerAngles.y;
            MyTankTransform_.rotation = tankRotation;

            // A bearing of 90 puts the marker length units right of centre.
            theAngle = yTarget - yOldAngle;
            // The angle difference is not wrapped, but sine and cosine repeat every 360 degrees:
            // 350 minus 10 gives 340, which places the marker the same as -20.
            xPos = length * Mathf.Sin(Mathf.Deg2Rad * theAngle);
            yPos = length * Mathf.Cos(Mathf.Deg2Rad * theAngle);
            if(pointTransform!=null)
            {
                pointTransform.localPosition = new Vector3(centerPos.x + xPos, centerPos.y + yPos, 0);
            }

	}

    void OnTriggerEnter(Collider other)
    {
        if(other.gameObject.tag=="MyTank")
        {
            if(pointTransform!=null)
            {
                Destroy(pointTransform.gameObject);
            }

            // Destroy takes effect after the current frame, so the tank reference is still usable
            // for the life bonus call below.
            Destroy(gameObject);
            MyTankTransform_.GetComponent<Tank>().addLife(lifeAdd);
        }
    }
}
