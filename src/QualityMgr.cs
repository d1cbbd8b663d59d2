/*
 * Keeps one object alive across scenes that sets the target frame rate to 60 and ShaderQuality to
 * 1 on awake and after every scene load.
 */
using UnityEngine;

public class QualityMgr : MonoBehaviour {


      public static int ShaderQuality = 0;
     

      public int iPhone4S_ ;
     
      public int iPhone5_ ;
     
      public int iPad2Gen_ ;
     
      public int iPad3Gen_ ;
     
      public int Unknown_ ;
     
     public int textureRes;
     
      public int iPhone_ = 1;
      public int iPhone3G_ = 1;
      public int iPhone3GS_ = 1;
      public int iPhone4_ = 1;
     
      public int iPodTouch1Gen_ = 1;

      public int iPodTouch2Gen_ = 1;
      public int iPodTouch3Gen_ = 1;
      public int iPodTouch4Gen_ = 1;

      public int iPad1Gen_ = 1;

    void Awake()
    {
        DontDestroyOnLoad(transform.gameObject);
         SetRes();
     }

     void SetRes()
    {
         // ShaderQuality takes textureRes only briefly, since it is overwritten with 1 before the
         // method returns.
         ShaderQuality = textureRes;
         Application.targetFrameRate = 60;
         
         ShaderQuality = 1;
        

    }

    void OnLevelWasLoaded()
    {
          SetRes();
     }

}
