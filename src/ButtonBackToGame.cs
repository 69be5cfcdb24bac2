/*
 * Resumes play from the pause panel by clearing the shared pause flag, removing the panel and
 * re-enabling the stop button.
 */
using UnityEngine;

public class ButtonBackToGame : MonoBehaviour
{
    void Start()
    {
        gameObject.GetComponent<UIButtonSound>().volume = MyDefine.volumn;
    }

    void OnClick()
    {
        MyDefine.stoped = false;
        Destroy(GameObject.FindGameObjectWithTag("StopPanel"));
        GameObject.Find("ButtonStop").GetComponent<UIButton>().isEnabled = true;
    }
}
