/*
 * Opens a dismissal panel under the "Panel" object and then sets the shared pause flag. While that
 * flag is set, further clicks return early, so repeated clicks open only one panel.
 */
using UnityEngine;

public class ButtonDismissal : MonoBehaviour
{
    public GameObject dismissalPanel;

    void Start()
    {
        gameObject.GetComponent<UIButtonSound>().volume = MyDefine.volumn;

    }
    void OnClick()
    {
        if (MyDefine.stoped)
        {
            return;
        }
        GameObject thisPanel=Instantiate(dismissalPanel);
        thisPanel.transform.parent = GameObject.Find("Panel").transform;
        thisPanel.transform.localPosition = new Vector3(0, 0, 0);
        // Setting transform.parent keeps the world scale, so scale is reset to 1 to match the
        // parent's layout.
        thisPanel.transform.localScale = new Vector3(1, 1, 1);
        MyDefine.stoped = true;
    }
}
