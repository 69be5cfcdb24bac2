/*
 * Opens the three-slot save/load panel, in load mode when the button is named ButtonLoadGame and
 * in save mode otherwise. OnClick pauses the game, disables this button, spawns the panel under
 * Panel and passes the mode to each slot's ButtonSave1 component. Slots whose isSaved flag is 1
 * show their stored life and score. In load mode, empty slots read None and are disabled; in save
 * mode, empty slots stay as the prefab built them.
 */
using UnityEngine;

public class ButtonSave : MonoBehaviour {

	public GameObject loadSavePanel;
	private GameObject thisPanel; 
	private Transform thisPanelTransform;
	private bool isSave;

	void Start()
	{
		gameObject.GetComponent<UIButtonSound>().volume = MyDefine.volumn;

		if(gameObject.name == "ButtonLoadGame")
		{
			isSave = false;
			// The label text is only rewritten if an active object named LabelSaveLoad exists in
			// the scene.
			if(GameObject.Find("LabelSaveLoad"))
			{
				GameObject.Find("LabelSaveLoad").GetComponent<UILabel>().text = "Tap To Load";
			}
		}
		else
		{
			isSave = true;
		}
	}

	void OnClick()
	{
		//check state
		if(MyDefine.stoped)
		{
			// This check also stops a second panel from being stacked on top of the first.
			return;
		}
		
		//show load and save panel
		MyDefine.stoped = true;
		gameObject.GetComponent<UIButton>().isEnabled = false;
		thisPanel = Instantiate(loadSavePanel);
		thisPanel.transform.parent = GameObject.Find("Panel").transform;
		thisPanel.transform.localPosition = new Vector3(0, 0, -1);
		thisPanel.transform.localScale = new Vector3(1, 1, 1);
		thisPanelTransform = thisPanel.gameObject.transform;
				
		//save 1
		thisPanelTransform.FindChild("ButtonSave1").GetComponent<ButtonSave1>().isSave = isSave;
		thisPanelTransform.FindChild("ButtonSave2").GetComponent<ButtonSave1>().isSave = isSave;
		thisPanelTransform.FindChild("ButtonSave3").GetComponent<ButtonSave1>().isSave = isSave;

		if(PlayerPrefs.GetInt("isSaved1",0) == 1)
		{
			// Life is stored out of 22, so life1 = 11 gives a slider value of 0.5; with no stored
			// life the bar shows full.
			thisPanelTransform.FindChild("ButtonSave1").gameObject.transform.FindChild("LifeBarSave1").GetComponent<UISlider>().sliderValue = (PlayerPrefs.GetInt("life1", 22) / 22.0f);
			thisPanelTransform.FindChild("ButtonSave1").gameObject.transform.FindChild("Label").GetComponent<UILabel>().text = "score\n" + PlayerPrefs.GetInt("scoreNow1", 0);
		}
		else if(!isSave)
		{
			thisPanelTransform.FindChild("ButtonSave1").gameObject.transform.FindChild("Label").GetComponent<UILabel>().text = "None";
			thisPanelTransform.FindChild("ButtonSave1").GetComponent<UIButton>().isEnabled = false;
		}
		
		if(PlayerPrefs.GetInt("isSaved2",0) == 1)
		{		
			thisPanelTransform.FindChild("ButtonSave2").gameObject.transform.FindChild("LifeBarSave2").GetComponent<UISlider>().sliderValue = (PlayerPrefs.GetInt("life2", 22) / 22.0f);
			thisPanelTransform.FindChild("ButtonSave2").gameObject.transform.FindChild("Label").GetComponent<UILabel>().text = "score\n" + PlayerPrefs.GetInt("scoreNow2",0);
		}
		else if(!isSave)
		{
			thisPanelTransform.FindChild("ButtonSave2").gameObject.transform.FindChild("Label").GetComponent<UILabel>().text = "None";
			thisPanelTransform.FindChild("ButtonSave2").GetComponent<UIButton>().isEnabled = false;
		}
		
		if(PlayerPrefs.GetInt("isSaved3",0) == 1)
		{	
			thisPanelTransform.FindChild("ButtonSave3").gameObject.transform.FindChild("LifeBarSave3").GetComponent<UISlider>().sliderValue = (PlayerPrefs.GetInt("life3", 22) / 22.0f);
			thisPanelTransform.FindChild("ButtonSave3").gameObject.transform.FindChild("Label").GetComponent<UILabel>().text = "score\n" + PlayerPrefs.GetInt("scoreNow3", 0);
		}
		else if(!isSave)
		{
			thisPanelTransform.FindChild("ButtonSave3").gameObject.transform.FindChild("Label").GetComponent<UILabel>().text = "None";
			thisPanelTransform.FindChild("ButtonSave3").GetComponent<UIButton>().isEnabled = false;
		}
		
		if(!isSave)
		{
			// Set as soon as the load panel opens; ButtonFireDismissial's Awake reads it together
			// with MyDefine.loadGameID, and ButtonPlay clears it.
			MyDefine.isLoadSavedGame = true;
			thisPanelTransform.FindChild("LabelSprite").GetComponent<UISprite>().spriteName = "savegame_06";
		}
	}
}
