using UnityEngine;
using System.IO;

//lists the level files made with the level editor that lie in levelFolder
public class CalnevexCADLoader : MonoBehaviour
{
	public static CalnevexCADLoader singleton;
	
	public string levelFolder;
	public TextMesh listText;
	
	void Awake ()
	{
		singleton = this;
	}
	
	public void ShowList ()
	{
		string[] files = Directory.Exists (levelFolder) ? Directory.GetFiles (levelFolder) : new string[0];
		for (int i = 0; i < files.Length; i++)
			files [i] = Path.GetFileName (files [i]);
		System.Array.Sort (files);
		listText.text = string.Join ("\n", files);
		listText.gameObject.SetActive (true);
	}
}
