using UnityEngine;

/// <summary>
/// Attached to a settings button; the selected type decides which setting a press changes and which
/// setting the sprite reflects.
/// </summary>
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

	/// <summary>
	/// The sprite is refreshed each time the button becomes active, so reopening the settings panel
	/// shows the current values; it is skipped in edit mode and before a GameManager exists.
	/// </summary>
	void OnEnable()
	{
		if(Application.isPlaying && SingletonBehaviour<GameManager>.instance != null)
		{
			UpdateButtonSprite();
		}
	}

	/// <summary>
	/// Shows the sprite when its option is the active one; for music and sfx the sprite means "not
	/// muted", so it is shown when the mute flag is false.
	/// </summary>
	void UpdateButtonSprite()
	{
		switch(button)
		{
		case SettingsButtonTypes.wheel:
			if( SingletonBehaviour<GameManager>.instance.settings.wheelSteering == true)
			{
				buttonSprite.enabled = true; 
			}
			else
			{
				buttonSprite.enabled = false;
			}
			break;
		case SettingsButtonTypes.buttons:
			if( SingletonBehaviour<GameManager>.instance.settings.buttonSteering == true)
			{
				buttonSprite.enabled = true;
			}
			else
			{
				buttonSprite.enabled = false;
			}
			break;
		case SettingsButtonTypes.tilt:
			if( SingletonBehaviour<GameManager>.instance.settings.tiltSteering == true)
			{
				buttonSprite.enabled = true;
			}
			else
			{
				buttonSprite.enabled = false;
			}
			break;
		case SettingsButtonTypes.music:
			if( SingletonBehaviour<GameManager>.instance.settings.muteMusic == true)
			{
				buttonSprite.enabled = false;
			}
			else
			{
				buttonSprite.enabled = true;
			}
			break;
		case SettingsButtonTypes.sfx:
			if( SingletonBehaviour<GameManager>.instance.settings.muteFX == true)
			{
				buttonSprite.enabled = false;
			}
			else
			{
				buttonSprite.enabled = true;
			}
			break;
		case SettingsButtonTypes.rightHanded:
			if( SingletonBehaviour<GameManager>.instance.settings.rightHanded == false)
			{
				buttonSprite.enabled = false;
			}
			else
			{
				buttonSprite.enabled = true;
			}
			break;
		// Left-handed has no flag of its own and is read as rightHanded being false.
		case SettingsButtonTypes.leftHanded:
			if( SingletonBehaviour<GameManager>.instance.settings.rightHanded == true)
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

	/// <summary>
	/// Acts on press-down only, so one tap changes a setting once and the release does nothing.
	/// </summary>
	void OnPress(bool pressed)
	{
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

	/// <summary>
	/// The three steering modes are exclusive: each setter clears the other two flags. Twin sprites
	/// are hidden directly because the other buttons will not refresh until they are enabled again.
	/// </summary>
	void WheelSteering()
	{
		SingletonBehaviour<GameManager>.instance.settings.wheelSteering = true;
		SingletonBehaviour<GameManager>.instance.settings.buttonSteering = false;
		SingletonBehaviour<GameManager>.instance.settings.tiltSteering = false;
		UpdateButtonSprite();
		DisableTwinSprites();
	}
	void ButtonsSteering()
	{
		SingletonBehaviour<GameManager>.instance.settings.wheelSteering = false;
		SingletonBehaviour<GameManager>.instance.settings.buttonSteering = true;
		SingletonBehaviour<GameManager>.instance.settings.tiltSteering = false;
		UpdateButtonSprite();
		DisableTwinSprites();
	}
	void TiltSteering()
	{
		SingletonBehaviour<GameManager>.instance.settings.wheelSteering = false;
		SingletonBehaviour<GameManager>.instance.settings.buttonSteering = false;
		SingletonBehaviour<GameManager>.instance.settings.tiltSteering = true;
		UpdateButtonSprite();
		DisableTwinSprites();
	}
	/// <summary>
	/// Flips the flag before MusicToggle runs, so the GameManager sees the new mute state.
	/// </summary>
	void Music()
	{
		SingletonBehaviour<GameManager>.instance.settings.muteMusic = !SingletonBehaviour<GameManager>.instance.settings.muteMusic;
		UpdateButtonSprite();
		SingletonBehaviour<GameManager>.instance.MusicToggle();
	}
	void Sfx()
	{
		SingletonBehaviour<GameManager>.instance.settings.muteFX = !SingletonBehaviour<GameManager>.instance.settings.muteFX;
		UpdateButtonSprite();
	}
	void RightHanded()
	{
		SingletonBehaviour<GameManager>.instance.settings.rightHanded = true;
		UpdateButtonSprite();
		DisableTwinSprites();
		// The touch layout is only switched during play; outside play only the setting is stored.
		if(SingletonBehaviour<GameManager>.instance.inGame)
		{
			SingletonBehaviour<TouchSteering>.instance.ChangeToRightHanded();
		}
	}
	void LeftHanded()
	{
		SingletonBehaviour<GameManager>.instance.settings.rightHanded = false;
		UpdateButtonSprite();
		DisableTwinSprites();
		if(SingletonBehaviour<GameManager>.instance.inGame)
		{
			SingletonBehaviour<TouchSteering>.instance.ChangeToLeftHanded();
		}
	}


	/// <summary>
	/// Every entry in twinButtonsSprites must be assigned, or this loop throws.
	/// </summary>
	void DisableTwinSprites()
	{
		foreach(UISprite sprt in twinButtonsSprites)
		{
			sprt.enabled = false;
		}
	}
}
