/*
 * Builds the level at load: Awake pauses the game and spawns one of the first two scene prefabs at
 * random, rotated and scaled up, plus the player tank at the origin; Start unpauses only if both
 * exist.
 */
using UnityEngine;

public class GameStart : MonoBehaviour {	
	public GameObject theTank;
	public GameObject[] scene;
	
	private GameObject player;
	private GameObject initialScene;
		
	void Awake() {
		MyDefine.stoped = true;
		initialScene = (GameObject)Instantiate(scene[Random.Range(0, 2)],new Vector3(0, 0, 0), Quaternion.Euler(new Vector3(270, 0, 0)));
		initialScene.transform.localScale = new Vector3(100, 100, 100);
		player = (GameObject)Instantiate(theTank,new Vector3(0, 0, 0),Quaternion.identity);
	}
	
	// Use this for initialization
	void Start () {	
		if(player != null && initialScene != null) {
			MyDefine.stoped = false;
			return;
		}
	
		Debug.LogError("can't general the player or scene");
	}
}
