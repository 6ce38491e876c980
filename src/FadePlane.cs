using UnityEngine;

//a full-screen texture that fades the view to black
public class FadePlane : MonoBehaviour
{
	public static FadePlane instance;
	
	public float Alpha {
		get { return guiTexture.color.a; }
		set {
			Color c = guiTexture.color;
			c.a = value;
			guiTexture.color = c;
		}
	}
	
	void Awake ()
	{
		instance = this;
	}
}
