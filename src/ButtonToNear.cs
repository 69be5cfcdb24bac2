using UnityEngine;

/// <summary>
/// Toggles a zoomed aiming view with a narrow field of view, slower movement and turning, and a
/// different crosshair sprite, against the normal view.
/// </summary>
public class ButtonToNear : MonoBehaviour {

	private bool isNear;
	private Tank player;
	private float speedMaxFar;
	private float rotateMaxFar;
	private float speedMaxNear;
	private float rotateMaxNear;
	private UISprite zhunxin;
	
	// Use this for initialization
	void Start () {

		player = GameObject.FindGameObjectWithTag("MyTank").GetComponent<Tank>();
		speedMaxFar = player.speedMax;
		rotateMaxFar = player.rotate_speedMax;

		// Uses the caps captured at Start: a speedMax of 20 gives 5 when zoomed, and rotation
		// drops to a seventh. Switching back restores the Start values, overriding any change made
		// elsewhere in the meantime.
		speedMaxNear = speedMaxFar / 4;
		rotateMaxNear = rotateMaxFar / 7;

		zhunxin = GameObject.Find("ZhunXin").GetComponent<UISprite>();

		isNear = false;

		//set the sound
		gameObject.GetComponent<UIButtonSound>().volume = MyDefine.volumn;
	}

	void OnClick()
	{
		if(isNear == false)
		{
			Camera.main.fieldOfView = 10;
			player.speedMax = speedMaxNear;
			player.rotate_speedMax = rotateMaxNear;
			zhunxin.spriteName = "TankWarNewUI_24";

			isNear = true;
		}
		else
		{
			Camera.main.fieldOfView = 80;
			player.speedMax = speedMaxFar;
			player.rotate_speedMax = rotateMaxFar;
			zhunxin.spriteName = "TankWarNewUI_22";

			isNear = false;
		}
	}
}
