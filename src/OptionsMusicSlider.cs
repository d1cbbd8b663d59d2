/*
 * Binds a UISlider to either the music volume or the effects volume, chosen by SFXMode. Awake
 * restores the stored value, or stores 1 when the saved flag is missing. OnSliderChange saves the
 * value, sets the flag and updates Options, and also updates MusicMgr for music. doneUpdates turns
 * true 0.1 s after Awake, and changes reported before then are ignored.
 */
using UnityEngine;
using System.Collections;

public class OptionsMusicSlider : MonoBehaviour {
	UISlider slider;
	public MusicMgr _MusicMgr;
	public UILabel _value;
	public bool SFXMode;
	bool doneUpdates;
	void Awake()
	{
		slider = gameObject.GetComponent<UISlider>();
		GameObject musicManager = GameObject.FindGameObjectWithTag("MusicManager");
		if (musicManager)
		{
			_MusicMgr = musicManager.GetComponent<MusicMgr>();
		}

		if (!SFXMode)
		{
			// A zero flag means the volume was never saved by OnSliderChange, so full volume is
			// the default.
			if (DData.GetInt("MusicVol_saved") == 0)
			{
				DData.SetFloat("MusicVol",1);
				slider.sliderValue = 1;
			}else
			{
				slider.sliderValue = DData.GetFloat("MusicVol");
			}
			
		}else
		{
			if (DData.GetInt("SFXVol_saved") == 0)
			{
				DData.SetFloat("SFXVol",1);
				slider.sliderValue = 1;
			}else
			{
				slider.sliderValue = DData.GetFloat("SFXVol");
			}
		}
		StartCoroutine(waitFor());

		
	}

	IEnumerator waitFor()
	{
		yield return new WaitForSeconds(0.1f);
		doneUpdates = true;
	}

	void OnSliderChange()
	{
		if (doneUpdates)
		{
			if (!SFXMode)
			{
				DData.SetInt("MusicVol_saved",1);
				DData.SetFloat("MusicVol",slider.sliderValue);
				Options.musicVolume = slider.sliderValue;
				MusicMgr.instance.ChangeVolume(slider.sliderValue);

			}else
			{
				DData.SetInt("SFXVol_saved",1);
				DData.SetFloat("SFXVol",slider.sliderValue);
				Options.SFXVolume = slider.sliderValue;
			}
		}
	}
}
