/*
 * Turns a GUITexture into a hold button: on Android and iPhone, touch 0 over it shows textures[1]
 * and sets the shared static flag matching its name, "race" for forward or "brake" for reverse,
 * while in the Windows editor the mouse only swaps the images.
 */
using UnityEngine;

public class Bike_Selection_button_Script : MonoBehaviour {
	
	/// <summary>
	/// Index 0 is the idle image and index 1 the pressed one, so at least two entries are needed.
	/// </summary>
	public Texture2D[] textures;
	/// <summary>
	/// Static, so one value is shared by every instance of this button script.
	/// </summary>
	public static bool forward = false;
	public static bool reverse;
	
	/// <summary>
	/// Read once per instance; only Android, iPhone and the Windows editor get handling below.
	/// </summary>
	RuntimePlatform platform = Application.platform;
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		if(platform == RuntimePlatform.Android || platform== RuntimePlatform.IPhonePlayer)
		{
			// Only the first touch is checked, and the flags go false only in a frame with no
			// touches, so a finger sliding off the button keeps them set.
			if(Input.touchCount > 0 )
			{
				//BEGAN:son dokunuş
				if(Input.GetTouch(0).phase == TouchPhase.Began)
				{
					if(guiTexture.HitTest(Input.GetTouch(0).position))
					{
						guiTexture.texture=textures[1];
						if(guiTexture.name == "race")
						{forward = true;
						}
						
						else if(guiTexture.name == "brake")
						{reverse = true;
						}
							
						
					}
					
				}
				//MOVED:hareket halde (temas)
				if(Input.GetTouch(0).phase == TouchPhase.Moved)
				{
					if(guiTexture.HitTest(Input.GetTouch(0).position))
					{
						guiTexture.texture=textures[1];
						if(guiTexture.name == "race" )
						{forward = true;
						}
						
						else if(guiTexture.name == "brake" )
						{reverse = true;
						}
							
						
					}
					
				}
				//Ended: Dokunuşun bitiş aşaması(teması)
				if(Input.GetTouch(0).phase == TouchPhase.Ended	 )
				{
					if(guiTexture.HitTest(Input.GetTouch(0).position))
					{
						guiTexture.texture=textures[0];
						if(guiTexture.name == "race" )
						{forward = true;
						}
						
						else if(guiTexture.name == "brake" )
						{reverse = true;
						}
							
						
					}
					
				}
			
			}
			else {forward = false; reverse = false; }
		}
		
		//PC
		if(platform == RuntimePlatform.WindowsEditor)
		{
			// In the editor the flags are never set, so only the image responds to clicks.
			if(Input.GetMouseButtonDown(0))
			{
				if(guiTexture.HitTest(Input.mousePosition))
				{
					guiTexture.texture=textures[1];
				}
			}
			if(Input.GetMouseButtonUp(0))
			{
				if(guiTexture.HitTest(Input.mousePosition))
				{
					guiTexture.texture=textures[0];
				}
			}
		}
		
		
		
	}}
