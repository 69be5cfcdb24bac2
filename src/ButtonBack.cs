/*
 * Returns from the pause panel to the menu scene. It clears the pause flag, re-enables the stop
 * button, removes the pause panel, and stores the score under HightestScore when it beats the
 * saved value.
 */
using UnityEngine;

//点击回到主菜单的按钮，重新加载Menu场景
public class ButtonBack : MonoBehaviour
{
    //sc是游戏的控制类
    private SceneControl sc;

    //初始化按钮音量
    void Awake()
    {
        sc=GameObject.FindGameObjectWithTag("MyTank").GetComponent<SceneControl>();
        gameObject.GetComponent<UIButtonSound>().volume = MyDefine.volumn;
    }

    void OnClick()
    {
        //是否暂停由按钮ButtonStop控制
        MyDefine.stoped = false;
        GameObject.Find("ButtonStop").GetComponent<UIButton>().isEnabled = true;
        Destroy(GameObject.FindGameObjectWithTag("StopPanel"));
        if (sc.score>PlayerPrefs.GetInt("HightestScore",0))
        {
            PlayerPrefs.SetInt("HightestScore", sc.score);
        }
        //回到菜单
        Application.LoadLevel("menu");
    }

}
