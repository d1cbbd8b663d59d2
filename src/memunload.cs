/*
 * MaterialSwapper assigns its renderer one of two material arrays by index, chosen by the slow
 * flag. MemChecker logs how many loaded objects of several types exist, once at start and then
 * every ten seconds.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MaterialSwapper : MonoBehaviour {

	/// <summary>
	/// Last index passed to setMaterial. getMaterial returns 0 until setMaterial is first called.
	/// </summary>
	int number = 0;
	public Material[] materialList;
	public Material[] materialList_slow;
	public bool slow = true;
	
	void Awake(){
	}
	
	// Use this for initialization
	void Start () {
	}
	
	/// <summary>
	/// The same index addresses both arrays, so they must stay parallel. An index outside the
	/// chosen array throws before the material changes, but number has already been updated.
	/// </summary>
	public void setMaterial(int matID){
		number = matID;
		if( slow == false ){
			renderer.material = materialList[matID];
		}else{
			renderer.material = materialList_slow[matID];
		}
	}
	
	public int getMaterial(){
		return number;
	}
}
/// <summary>
/// FindObjectsOfTypeAll counts loaded assets and inactive objects as well as scene objects, so
/// these numbers cover everything Unity has loaded.
/// </summary>
public class MemChecker : MonoBehaviour {
    // Use this for initialization
    void Start()
    {
        DDebugger.Log("stopunloading Count" +
            Resources.FindObjectsOfTypeAll(typeof(UnityEngine.Object)).Length.ToString());
        DDebugger.Log("Textures " +
            Resources.FindObjectsOfTypeAll(typeof(Texture)).Length.ToString());
        DDebugger.Log("AudioClips " +
            Resources.FindObjectsOfTypeAll(typeof(AudioClip)).Length.ToString());
        DDebugger.Log("Meshes " +
            Resources.FindObjectsOfTypeAll(typeof(Mesh)).Length.ToString());
        DDebugger.Log("Materials " +
            Resources.FindObjectsOfTypeAll(typeof(Material)).Length.ToString());
        DDebugger.Log("GameObjects " +
            Resources.FindObjectsOfTypeAll(typeof(GameObject)).Length.ToString());
        DDebugger.Log("Components " +
            Resources.FindObjectsOfTypeAll(typeof(Component)).Length.ToString());

        StartCoroutine(check());
    }

    /// <summary>
    /// Logs the same counts after a 10 second wait, then starts a fresh copy of itself. This
    /// repeats for as long as the component's coroutines keep running.
    /// </summary>
    IEnumerator check()
    {
        yield return new WaitForSeconds(10);
        DDebugger.Log("stopunloading Count" +
            Resources.FindObjectsOfTypeAll(typeof(UnityEngine.Object)).Length.ToString());
        DDebugger.Log("Textures " +
            Resources.FindObjectsOfTypeAll(typeof(Texture)).Length.ToString());
        DDebugger.Log("AudioClips " +
            Resources.FindObjectsOfTypeAll(typeof(AudioClip)).Length.ToString());
        DDebugger.Log("Meshes " +
            Resources.FindObjectsOfTypeAll(typeof(Mesh)).Length.ToString());
        DDebugger.Log("Materials " +
            Resources.FindObjectsOfTypeAll(typeof(Material)).Length.ToString());
        DDebugger.Log("GameObjects " +
            Resources.FindObjectsOfTypeAll(typeof(GameObject)).Length.ToString());
        DDebugger.Log("Components " +
            Resources.FindObjectsOfTypeAll(typeof(Component)).Length.ToString());

        StartCoroutine(check());
    }
    // Update is called once per frame
    void Update () {
	
	}
}
