using UnityEngine;

public class Z_FPS : MonoBehaviour {
	
	
	tk2dTextMesh textlabel;
	float elaplsed_time;
	int frame;
	string strFps;

	// Use this for initialization
	void Awake () {
		textlabel = GetComponent<tk2dTextMesh>();
		Application.targetFrameRate = 120;
		strFps = "FPS";
	}
	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		
		// Counts frames until at least one second has passed. Any time past 1 is dropped, so 60
		// frames in 1.02 s still shows "FPS 60".
		float delta = Time.deltaTime;
		
		frame++;
		elaplsed_time += delta;
		
		if(elaplsed_time >= 1)
		{
			elaplsed_time = 0;
			
			strFps = "FPS "+frame;
			frame = 0;
			
			textlabel.text = strFps;
			textlabel.Commit();
		}
	}
}
