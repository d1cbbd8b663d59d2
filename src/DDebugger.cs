using UnityEngine;
using System;

public class DDebugger : MonoBehaviour
{
	////////////////////////////////////////////////////////////
	// Public
	////////////////////////////////////////////////////////////
	#region Public
	
	// Logs a message
	static public void Log( System.Object message )
	{
		#if UNITY_EDITOR || UNITY_DEBUG
		UnityEngine.Debug.Log(message);
		#endif
	}
	// Logs a message
	static public void Log( System.Object message , UnityEngine.Object context)
	{
		#if UNITY_EDITOR || UNITY_DEBUG
		UnityEngine.Debug.Log(message, context);
		#endif
	}
	// Logs an error
	static public void LogError( System.Object message )
	{
		#if UNITY_EDITOR || UNITY_DEBUG
		UnityEngine.Debug.LogError(message);
		#endif
	}
	// Logs an error
	static public void LogError( System.Object message , UnityEngine.Object context)
	{
		#if UNITY_EDITOR || UNITY_DEBUG
		UnityEngine.Debug.LogError(message, context);
		#endif
	}
	// Logs a warning
	static public void LogWarning( System.Object message )
	{
		#if UNITY_EDITOR || UNITY_DEBUG
		UnityEngine.Debug.LogWarning(message);
		#endif
	}
	// Logs a warning
	static public void LogWarning( System.Object message , UnityEngine.Object context)
	{
		#if UNITY_EDITOR || UNITY_DEBUG
		UnityEngine.Debug.LogWarning(message, context);
		#endif
	}
}
#endregion
