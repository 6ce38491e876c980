/*
 * Shows tooltip text by writing it into a text mesh.
 */
using UnityEngine;

public class LevelSelectHUD : MonoBehaviour
{
	public TextMesh tooltipText;
	
	public void ShowTooltip (string text)
	{
		tooltipText.text = text;
	}
}
