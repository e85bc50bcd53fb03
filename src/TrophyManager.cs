/*
 * Shows a badge in the top-right corner for an unlocked achievement and removes tagged badges
 * later. Each call starts its own Wait, which destroys every badge found at that moment, one per
 * onScreenDuration seconds.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class TrophyManager : VelnenixBehaviour {

	private GameObject textureContainer;
	public int edgeOffset = 25;
	public int onScreenDuration = 3;

	private IEnumerator Wait() {

		GameObject[] badges = GameObject.FindGameObjectsWithTag("TrophyBadge");

		if(badges.Length > 0)
		{
			foreach(GameObject go in badges)
			{
				yield return new WaitForSeconds(onScreenDuration);
				Destroy(go);
			}
		}

	}
	public void unlockAchievment(Achievments _achievment)
	{
		Debug("unlockAchievment");

		textureContainer = new GameObject("TrophyContainer"+ _achievment.ToString());
		textureContainer.tag = "TrophyBadge";
		// A zero scale leaves the pixelInset alone to set the badge's screen size and position.
		textureContainer.transform.localScale = new Vector3(0,0,0);
		textureContainer.AddComponent("GUITexture");
		Texture2D texture = Resources.Load("Trophies/"+ _achievment.ToString(), typeof(Texture2D)) as Texture2D;

		textureContainer.guiTexture.texture = texture;

		int width = 128;
		int height = 64;

		// Places the 128x64 badge edgeOffset pixels in from the right and top edges, measured from
		// the bottom-left of the screen.
		textureContainer.guiTexture.pixelInset = new Rect(Screen.width  - width - edgeOffset, Screen.height - height - edgeOffset, width, height);
		StartCoroutine(Wait());
	}
}
