/*
 * A graphics options menu that loads, shows and saves the player's graphics settings. Start waits
 * for the end of the first frame, reads each setting from DData under its "GO_" key into a public
 * static int, and highlights the matching MenuButton of each group. Each private handler receives
 * a GameObject whose name is parsed as the chosen integer; it saves that value, updates the
 * highlights and, for textures, anti-aliasing and lens effects, pushes the change to every
 * matching component in the scene. Because the fields are static, other code can read the current
 * choices.
 */
using UnityEngine;
using System.Collections;

public class GraphicOptions : MonoBehaviour
{
	public MenuButton Shader_Low;
	public MenuButton Shader_High;
	/// <summary>
	/// A value of 1 highlights the Low button; any other value, including the default 0, highlights
	/// High.
	/// </summary>
	public static int ShaderQualityHighLow = 0;
	
	public static int TextureRes;
	public MenuButton Texture_Low;
	public MenuButton Texture_Med;
	public MenuButton Texture_High;

	
	/// <summary>
	/// A stored 1 here means shadows are off: Start highlights the Off button when it reads 1.
	/// </summary>
	public static int ShadowsOff;
	public MenuButton Shadows_Off;
	public MenuButton Shadows_On;

	public static int LensEffects;
	public MenuButton LensEffects_Off;
	public MenuButton LensEffects_On;
	
	public static int skidMarks;
	public MenuButton skidMarks_Off;
	public MenuButton skidMarks_On;
		
	public static int AntiAliasing;
	public MenuButton AA_Off;
	public MenuButton AA_On;
	
	
	IEnumerator Start()
	{
		yield return new WaitForEndOfFrame();
		
		ShaderQualityHighLow = DData.GetInt("GO_SQ");	
		if(ShaderQualityHighLow==1)
		{
			Shader_Low.HighLight();	
			Shader_High.UnHighLight();
		}
		else
		{
			Shader_Low.UnHighLight();	
			Shader_High.HighLight();
		}
		// Only 0, 1 and 2 change the highlights; any other stored value leaves all three texture
		// buttons as they were.
		TextureRes = DData.GetInt("GO_TR");
		if(TextureRes == 0)
		{
			Texture_Low.HighLight();
			Texture_Med.UnHighLight();
			Texture_High.UnHighLight();
		}
		if(TextureRes == 1)
		{
			Texture_Low.UnHighLight();
			Texture_Med.HighLight();
			Texture_High.UnHighLight();
		}
		if(TextureRes == 2)
		{
			Texture_Low.UnHighLight();
			Texture_Med.UnHighLight();
			Texture_High.HighLight();
		}
		
		
		ShadowsOff = DData.GetInt("GO_SO");
		if(ShadowsOff == 1)
		{
			Shadows_Off.HighLight();
			Shadows_On.UnHighLight();
		}
		else
		{	
			Shadows_Off.UnHighLight();
			Shadows_On.HighLight();
		}
		LensEffects = DData.GetInt("GO_LE");
		if(LensEffects == 0)
		{
			LensEffects_Off.HighLight();
			LensEffects_On.UnHighLight();
		}
		else
		{	
			LensEffects_Off.UnHighLight();
			LensEffects_On.HighLight();
		}
		AntiAliasing = DData.GetInt("GO_AA");
		if(AntiAliasing == 0)
		{
			AA_Off.HighLight();
			AA_On.UnHighLight();
		}
		else
		{	
			AA_Off.UnHighLight();
			AA_On.HighLight();
		}
		skidMarks = DData.GetInt("GO_SM");
		if(skidMarks == 0)
		{
			skidMarks_Off.HighLight();
			skidMarks_On.UnHighLight();
		}
		else
		{	
			skidMarks_Off.UnHighLight();
			skidMarks_On.HighLight();
		}
	}
	
	
	/// <summary>
	/// Go.name must be a plain integer string such as "2", or int.Parse throws before anything is
	/// saved.
	/// </summary>
	private void TextureResSet(GameObject Go)
	{
		TextureRes = int.Parse(Go.name);
		DData.SetInt("GO_TR", TextureRes);
		if(TextureRes == 0)
		{
			Texture_Low.HighLight();
			Texture_Med.UnHighLight();
			Texture_High.UnHighLight();
		}
		if(TextureRes == 1)
		{
			Texture_Low.UnHighLight();
			Texture_Med.HighLight();
			Texture_High.UnHighLight();
		}
		if(TextureRes == 2)
		{
			Texture_Low.UnHighLight();
			Texture_Med.UnHighLight();
			Texture_High.HighLight();
		}		
		
		// The new value is already static and saved when each TextureMakerNew found in the scene
		// is told to SetRes.
		Object[] Textures = GameObject.FindObjectsOfType(typeof(TextureMakerNew));	Debug.LogError("TextureMakerNew "+Textures.Length);
		foreach( Object item in Textures)
		{
			// FindObjectsOfType returned only this type, so the cast always succeeds.
			TextureMakerNew tex = item as TextureMakerNew;
			tex.SetRes();
		}
	}
	
	
	
	/// <summary>
	/// Only saves and highlights; no scene objects are notified of the shader choice.
	/// </summary>
	private void ShaderSet(GameObject Go)
	{
		ShaderQualityHighLow = int.Parse(Go.name);
		DData.SetInt("GO_SQ", ShaderQualityHighLow);
		if(ShaderQualityHighLow==1)
		{
			Shader_Low.HighLight();	
			Shader_High.UnHighLight();
		}
		else
		{
			Shader_Low.UnHighLight();	
			Shader_High.HighLight();
		}
	}
	
	
	private void AASet(GameObject Go)
	{
		AntiAliasing = int.Parse(Go.name);Debug.LogError("GraphicOptions.AntiAliasing "+AntiAliasing);
		DData.SetInt("GO_AA", AntiAliasing);
		if(AntiAliasing == 0)
		{
			AA_Off.HighLight();
			AA_On.UnHighLight();
		}
		else
		{	
			AA_Off.UnHighLight();
			AA_On.HighLight();
		}
		
		Object[] AA_Picks = GameObject.FindObjectsOfType(typeof(AA_Picker));	Debug.LogError("AA_Picker "+AA_Picks.Length);
		foreach( Object item in AA_Picks)
		{
			AA_Picker AA = item as AA_Picker;
			AA.SetAA();
		}
	}

	private void LensDirtSet(GameObject Go)
	{
		LensEffects = int.Parse(Go.name);
		DData.SetInt("GO_LE", LensEffects);
		if(LensEffects == 0)
		{
			LensEffects_Off.HighLight();
			LensEffects_On.UnHighLight();
		}
		else
		{	
			LensEffects_Off.UnHighLight();
			LensEffects_On.HighLight();
		}
		
		Object[] Drt =GameObject.FindObjectsOfType(typeof(LensDirt));		Debug.LogError("LensDirt "+Drt.Length);
		foreach( Object item in Drt)
		{
			LensDirt lns = item as LensDirt;
			// Only a child named "Plane" is toggled, shown for value 1 and hidden for any other
			// value; a LensDirt without that child is skipped.
			Transform c = lns.transform.FindChild("Plane");
			if(LensEffects==1)
			{
				if(c)
				{
					c.gameObject.SetActive(true);
				}
			}
			else
			{
				if(c)
				{
					c.gameObject.SetActive(false);
				}
			}
			
		}
		
	}
	
	private void ShadowsSet(GameObject Go)
	{
		ShadowsOff = int.Parse(Go.name);Debug.LogError("GraphicOptions.ShadowsOff "+ShadowsOff);
		// Here the button name is read the other way round from the stored value: a name of 1
		// highlights On.
		if(ShadowsOff == 1)
		{
			Shadows_On.HighLight();
			Shadows_Off.UnHighLight();
		}
		else
		{	
			Shadows_On.UnHighLight();
			Shadows_Off.HighLight();
		}
		
		// The stored value is the inverse of the parsed name. A button named "1" saves 0, and a
		// button named "0" saves 1, which Start later reads as shadows off.
		if(ShadowsOff == 1)
		{
			ShadowsOff = 0;
			DData.SetInt("GO_SO", ShadowsOff);	
		}
		else
		{
			ShadowsOff = 1;
			DData.SetInt("GO_SO", ShadowsOff);	
		}
		
	}
	
	
	
	/// <summary>
	/// Only saves and highlights; no scene objects are notified here.
	/// </summary>
	private void SkidMarks(GameObject Go)
	{
		skidMarks = int.Parse(Go.name);
		DData.SetInt("GO_SM", skidMarks);
		if(skidMarks == 0)
		{
			skidMarks_Off.HighLight();
			skidMarks_On.UnHighLight();
		}
		else
		{	
			skidMarks_Off.UnHighLight();
			skidMarks_On.HighLight();
		}
	}
	
	
}
