/*
 * Drives one settings toggle per component, with the button field choosing the setting it shows
 * and changes. On enable and after each press, the sprite is refreshed from GameManager's shared
 * settings so it matches the stored state. The three steering choices are mutually exclusive, as
 * are the two handedness choices: picking one writes every flag in its group and hides the sibling
 * sprites in twinButtonsSprites. Music and sfx just flip their mute flag. Handedness changes also
 * reach TouchSteering while a game is running.
 */
using UnityEngine;

public class SettingsButtons : MonoBehaviour {

	public enum SettingsButtonTypes
	{
		wheel,
		buttons,
		tilt,
		music,
		sfx,
		rightHanded,
		leftHanded,
	}

	public SettingsButtonTypes button;

	public UISprite buttonSprite;
	public UISprite []twinButtonsSprites;

	void OnEnable()
	{
		// Skipped in edit mode and before GameManager exists, since the refresh reads its
		// settings.
		if(Application.isPlaying && GameManager.instance != null)
		{
			UpdateButtonSprite();
		}
	}

	void UpdateButtonSprite()
	{
		switch(button)
		{
		case SettingsButtonTypes.wheel:
			if( GameManager.instance.settings.wheelSteering == true)
			{
				buttonSprite.enabled = true; 
			}
			else
			{
				buttonSprite.enabled = false;
			}
			break;
		case SettingsButtonTypes.buttons:
			if( GameManager.instance.settings.buttonSteering == true)
			{
				buttonSprite.enabled = true;
			}
			else
			{
				buttonSprite.enabled = false;
			}
			break;
		case SettingsButtonTypes.tilt:
			if( GameManager.instance.settings.tiltSteering == true)
			{
				buttonSprite.enabled = true;
			}
			else
			{
				buttonSprite.enabled = false;
			}
			break;
		// Music and sfx show the sprite when not muted, the inverse of the stored flag.
		case SettingsButtonTypes.music:
			if( GameManager.instance.settings.muteMusic == true)
			{
				buttonSprite.enabled = false;
			}
			else
			{
				buttonSprite.enabled = true;
			}
			break;
		case SettingsButtonTypes.sfx:
			if( GameManager.instance.settings.muteFX == true)
			{
				buttonSprite.enabled = false;
			}
			else
			{
				buttonSprite.enabled = true;
			}
			break;
		case SettingsButtonTypes.rightHanded:
			if( GameManager.instance.settings.rightHanded == false)
			{
				buttonSprite.enabled = false;
			}
			else
			{
				buttonSprite.enabled = true;
			}
			break;
		// Left-handed has no flag of its own; it shows whenever rightHanded is false.
		case SettingsButtonTypes.leftHanded:
			if( GameManager.instance.settings.rightHanded == true)
			{
				buttonSprite.enabled = false;
			}
			else
			{
				buttonSprite.enabled = true;
			}
			break;
		}
	}

	void OnPress(bool pressed)
	{
		// Acts on the press down only, not on release.
		if(pressed)
		{
			switch(button)
			{
			case SettingsButtonTypes.wheel:
				WheelSteering();
				break;
			case SettingsButtonTypes.buttons:
				ButtonsSteering();
				break;
			case SettingsButtonTypes.tilt:
				TiltSteering();
				break;
			case SettingsButtonTypes.music:
				Music();
				break;
			case SettingsButtonTypes.sfx:
				Sfx();
				break;
			case SettingsButtonTypes.rightHanded:
				RightHanded();
				break;
			case SettingsButtonTypes.leftHanded:
				LeftHanded();
				break;
			}
		}
	}

	void WheelSteering()
	{
		GameManager.instance.settings.wheelSteering = true;
		GameManager.instance.settings.buttonSteering = false;
		GameManager.instance.settings.tiltSteering = false;
		UpdateButtonSprite();
		DisableTwinSprites();
	}
	void ButtonsSteering()
	{
		GameManager.instance.settings.wheelSteering = false;
		GameManager.instance.settings.buttonSteering = true;
		GameManager.instance.settings.tiltSteering = false;
		UpdateButtonSprite();
		DisableTwinSprites();
	}
	void TiltSteering()
	{
		GameManager.instance.settings.wheelSteering = false;
		GameManager.instance.settings.buttonSteering = false;
		GameManager.instance.settings.tiltSteering = true;
		UpdateButtonSprite();
		DisableTwinSprites();
	}
	void Music()
	{
		GameManager.instance.settings.muteMusic = !GameManager.instance.settings.muteMusic;
		UpdateButtonSprite();
		GameManager.instance.MusicToggle();
	}
	void Sfx()
	{
		GameManager.instance.settings.muteFX = !GameManager.instance.settings.muteFX;
		UpdateButtonSprite();
	}
	void RightHanded()
	{
		GameManager.instance.settings.rightHanded = true;
		UpdateButtonSprite();
		DisableTwinSprites();
		if(GameManager.instance.inGame)
		{
			TouchSteering.instance.ChangeToRightHanded();
		}
	}
	void LeftHanded()
	{
		GameManager.instance.settings.rightHanded = false;
		UpdateButtonSprite();
		DisableTwinSprites();
		if(GameManager.instance.inGame)
		{
			TouchSteering.instance.ChangeToLeftHanded();
		}
	}


	/// <summary>
	/// Twin sprites belong to the other choices in the same group; hiding them leaves only this
	/// button's sprite, which UpdateButtonSprite has just enabled.
	/// </summary>
	void DisableTwinSprites()
	{
		foreach(UISprite sprt in twinButtonsSprites)
		{
			sprt.enabled = false;
		}
	}
}
