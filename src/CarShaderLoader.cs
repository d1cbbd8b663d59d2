/*
 * Awake loads a material named carName plus "_high" when GraphicOptions.ShaderQualityHighLow is 0,
 * else "_low", and assigns it to the renderer. Teardown destroys the renderer's material.
 */
using UnityEngine;

public class CarShaderLoader : MonoBehaviour {

	public	string	carName;
	
	Material mat;
	// Use this for initialization
	void Awake () 
	{
		string QualityName = string.Empty;
		
		// check app shader quality status
		int shaderQualityLevel	=	QualityMgr.ShaderQuality;
		
		// replace shoter level
		if ( GraphicOptions.ShaderQualityHighLow	==	0 )	shaderQualityLevel	=	0;
		else		shaderQualityLevel	=	1;
		

		if(shaderQualityLevel == 0) QualityName = "_high";
		else if(shaderQualityLevel == 1) QualityName = "_low";
		
		mat = Resources.Load ("CarShaders/" + carName + QualityName) as Material;

		renderer.material = mat;

		// This test reads QualityMgr, not the option used above, and skips the garage scene.
		if(QualityMgr.ShaderQuality == 0 && Application.loadedLevel != TournamentGarageMgr.SceneNumber ) 
			renderer.material.SetColor("_ReflectColor", new Color(0.5f,0.5f,0.5f));
		
	}
	
	void OnDestroy()
	{
		// Clean it up
		if(gameObject.renderer.material != null)
		{
			Destroy(gameObject.renderer.material);
		}
	}
	
}
