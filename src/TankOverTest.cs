/*
 * Plays the "Take 001" animation once, without looping, when the object starts.
 */
using UnityEngine;

public class TankOverTest : MonoBehaviour
{
    void Start()
    {
        //设置不要循环播放
        gameObject.GetComponent<Animation>().wrapMode = WrapMode.Once;
        gameObject.GetComponent<Animation>().Play("Take 001");//播放动画
    }
}
