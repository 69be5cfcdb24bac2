using UnityEngine;

public class CameraControl : MonoBehaviour {
	//dou dong: set by Tank when an enemy shell hits, cleared when the shake is over
	public bool isDouDong;

	private Transform mTransform;
	private Vector3 restPosition;
	private float shakeTime;
	private float timePassed;

	// Use this for initialization
	void Start () {
		mTransform = gameObject.transform;
		restPosition = mTransform.localPosition;
		shakeTime = 0.3f;
		timePassed = 0;
	}
	
	// Update is called once per frame
	void Update () {
		if(isDouDong == false)
		{
			return;
		}

		timePassed += Time.deltaTime;
		if(timePassed < shakeTime)
		{
			//shake about the rest position
			mTransform.localPosition = restPosition + new Vector3(Mathf.Sin(timePassed * 90) * 0.1f, Mathf.Cos(timePassed * 90) * 0.1f, 0);
		}
		else
		{
			//stand at rest again
			mTransform.localPosition = restPosition;
			timePassed = 0;
			isDouDong = false;
		}
	}
}
