/*
 * Fades a GUI texture in from fully transparent to half opacity once ShowIndicator is called. The
 * static instance lets any screen trigger it.
 */
using UnityEngine;

public class LoadingIndicator : MonoBehaviour
{
	
	private const float alphaLimit = .5f;
	private bool show = false;
	
	public GUITexture indicatorTexture;
	public float fadeInSpeed;
	
	public static LoadingIndicator instance;
	
	void Awake ()
	{
		instance = this;
	}
	
	void OnDestroy ()
	{
		if(instance == this)
			instance = null;
	}
	
	void Update ()
	{
		if(show)
		{
			Color newCol = indicatorTexture.color;
			newCol.a = Mathf.Min(newCol.a + Time.deltaTime * fadeInSpeed, alphaLimit);
			indicatorTexture.color = newCol;
		}
	}
	
	public void ShowIndicator ()
	{
		show = true;
		indicatorTexture.enabled = true;
		Color newCol = indicatorTexture.color;
		newCol.a = 0f;
		indicatorTexture.color = newCol;
	}
	
}
