/*
 * Survives scene loads and freezes game time while the application is paused by setting
 * Time.timeScale to 0, restoring it to 1 on resume.
 */
using UnityEngine;

public class PauseResume : MonoBehaviour {
 
     void Awake ()
     {
         DontDestroyOnLoad(gameObject);
     }
 
     void OnApplicationPause(bool pauseStatus)
     {
         if(pauseStatus == true)
         {
             DDebugger.LogError("PAUSED");
             Time.timeScale = 0;
         }
         else
         {
             DDebugger.LogError("UN-PAUSED");
             Time.timeScale = 1;
         }
     }
}
