/*
 * Closes the panel this button sits in, clearing the shared pause flag and setting the time scale
 * back to 1.
 */
using UnityEngine;

public class ButtonCancel : MonoBehaviour
{
    void Start()
    {
        gameObject.GetComponent<UIButtonSound>().volume = MyDefine.volumn;
    }

    void OnClick()
    {
        if(MyDefine.stoped)
        {
            MyDefine.stoped = false;
        }
        Time.timeScale = 1;
        Destroy(gameObject.transform.parent.gameObject);
    }
}
