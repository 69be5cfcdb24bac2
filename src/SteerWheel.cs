/*
 * Drives an on-screen steering knob. On the second unpaused frame it snaps the knob to the
 * background's position and gives that centre to the Tank. After that, drags move the knob within
 * a fixed radius and a press snaps it back.
 */
using UnityEngine;
//检测手滑动的位置
public class SteerWheel : MonoBehaviour
{
    private Vector3 localpos;
    private Vector3 offset;
    private Transform mTransform;
    private int count = 0;
    void Awake()
    {
        mTransform = gameObject.transform;
        count = 0;
    }


    void Update()
    {
        if(MyDefine.stoped)
        {
            return;
        }
        if (count > 2)
            return;
        count ++;
        // Only the frame where count becomes 2 does the lookup; count then reaches 3 and every
        // later frame returns at the check above.
        if (count != 2)
            return;
        localpos = GameObject.Find("SteerWheelBackGround").transform.localPosition;
        localpos.z = mTransform.localPosition.z;
        mTransform.localPosition = localpos;
        GameObject.FindGameObjectWithTag("MyTank").GetComponent<Tank>().steerWheelPos = localpos;
        GameObject.FindGameObjectWithTag("MyTank").GetComponent<Tank>().isSteelWheelOk = true;
    }

    void OnDrag(Vector2 delta)
    {
        if(MyDefine.stoped)
        {
            return;
        }
        offset = new Vector3(delta.x * 1.2f, delta.y * 1.2f, 0);
        // A drag of (10, 0) gives an offset of 12. A step that would leave the 65-unit circle is
        // dropped whole rather than clamped.
        if(Vector3.Distance(mTransform.localPosition+ offset, localpos)<65)
        {
            mTransform.localPosition += offset;
        }
    }
    void OnPress()
    {
        mTransform.localPosition = localpos;
    }
}
