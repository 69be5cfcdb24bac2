/*
 * Switches between menu panels taken from the panels prefab array, with a slide animation. Start
 * shows the panel at MyDefine.panelID. SetID spawns the requested panel off to the right, and
 * Update slides both panels left until the new one arrives, then destroys the old one.
 */
using UnityEngine;

public class DealButtons : MonoBehaviour {

	private int id;
	public GameObject[] panels;

	private GameObject nowPanel;
	private GameObject newPanel;
	private Transform nowPanelTransform;
	private Transform newPanelTransform;

	private bool isStart;
	private int speed = 40;
	private bool isComplete = true;
	
	public void SetID(int theID)
	{
		// Requests made during a slide, or for the panel already shown, are ignored.
		if(isComplete == false)
		{
			return;
		}		

		//check if is same id
		if(theID == id)
		{
			return;
		}
		
		//save new id
		id = theID;
		
		//generate panel
		newPanel = Instantiate(panels[id]);
		newPanelTransform = newPanel.transform;
		newPanelTransform.parent = GameObject.Find("Panel").transform;
		newPanelTransform.localPosition = new Vector3(800, 0, -0.5f);
		newPanelTransform.localScale = new Vector3(1, 1, 1);
		
		//set ischange
		isStart = true;
		isComplete = false;
	}

	// Use this for initialization
	void Start () {

		id = MyDefine.panelID;

		//create first panel
		nowPanel = Instantiate(panels[id]);
		nowPanel.transform.parent = GameObject.Find("Panel").transform;
		nowPanel.transform.localPosition = new Vector3(0, 0, -0.5f);
		nowPanel.transform.localScale = new Vector3(1, 1, 1);
		nowPanelTransform = nowPanel.transform;
	}
	
	// Update is called once per frame
	void Update () {
		if(isStart)
		{
			// Moves 40 units per frame rather than per second, so a panel starting at 800 takes 20
			// frames to land exactly at 0.
			if(newPanelTransform.localPosition.x > 0)
			{
				newPanelTransform.localPosition = new Vector3(newPanelTransform.localPosition.x - speed, 0, -0.5f);	
				nowPanelTransform.localPosition = new Vector3(nowPanelTransform.localPosition.x - speed, 0, -0.5f);	
			}
			else
			{
				Destroy(nowPanel);
				nowPanel = newPanel;
				nowPanelTransform = nowPanel.transform;
				isComplete = true;
				isStart = false;
			}
		}
	}
}
