/*
 * Draws a texture centred 50px above the bottom of the screen and spins it about its own centre,
 * adding angle every rotationTime seconds. GUI.matrix is restored after drawing so the rotation
 * affects nothing else.
 */
using UnityEngine;

public class RotatableGuiItem : VelnenixBehaviour {

    public Texture2D texture;
	public float angle;
	public bool isHidden;

	public float rotationTime = 0.001f;
	public Vector2 size = new Vector2(128,128);
    private Vector2 pos = new Vector2(0f, 0f);
	private Rect rect;
	private Vector2 pivot;
	private float rotationAngle;

	void Start()
	{
		UpdateSettings();
		InvokeRepeating("updateAngle", rotationTime, rotationTime);
	}
	
	/// <summary>
	/// In the editor this runs every OnGUI so screen resizes move the texture.
	/// </summary>
	void UpdateSettings()
	{
        pos = new Vector2(Screen.width / 2, Screen.height - 50);
		rect = new Rect( pos.x - size.x * .5f, pos.y - size.y * .5f, size.x, size.y);
		pivot = new Vector2( rect.xMin + rect.width * .5f, rect.yMin + rect.height * .5f);
	}
	
	void OnGUI()
	{
		if(!isHidden)
		{
			if(Application.isEditor)
			{
				UpdateSettings();
			}
			
			Matrix4x4 savedMatrix = GUI.matrix;
			GUIUtility.RotateAroundPivot( rotationAngle, pivot);
			GUI.DrawTexture( rect, texture);
			GUI.matrix = savedMatrix;
		}
	}

	/// <summary>
	/// Wraps to angle once past 360: with angle 10 the steps go 350, 360, then 370 becomes 10.
	/// </summary>
	void updateAngle()
	{
		rotationAngle += angle;
		
		if(rotationAngle > 360)
			rotationAngle = angle;	
	}
}
