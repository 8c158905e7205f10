/*
 * Shows smoothed frame time and frame rate in the top-left corner.
 */
using UnityEngine;

public class FPS : MonoBehaviour {

	float deltaTime = 0.0f;

	void Update()
	{
		// An exponential average: 0.020 with a 0.030 frame gives 0.021.
		deltaTime += (Time.deltaTime - deltaTime) * 0.1f;
	}

	void OnGUI()
	{
		int w = Screen.width, h = Screen.height;
		GUIStyle style = new GUIStyle();
		
		Rect rect = new Rect (0,0, w, h*2/100);
		style.alignment = TextAnchor.UpperLeft;
		style.fontSize = h * 2 / 100;
		style.normal.textColor = Color.black;
		
		float msec = deltaTime * 1000.0f;
		float fps = 1.0f / deltaTime;
		string text = string.Format("{0:0.0} ms ({1:0.} fps)", msec, fps);
		GUI.Label(rect, text, style);

	}
}
