/*
 * Holds a GUI skin and textures set in the Inspector; Start, Update and OnGUI are empty.
 */
using UnityEngine;

public class UIManager : MonoBehaviour 
{
	public GUISkin gui_TiTi;
	
	public Texture2D t2d_menuBg;
	public Texture2D t2d_pauseBg;
	public Texture2D t2d_gameOverBg;

	public Texture2D[] t2d_playModeIcons;

	void Start () 
	{
	
	}
	
	void Update () 
	{
	
	}

	void OnGUI()
	{			
	}
}
