/*
 * Keeps a row of UIDots_Dot objects under hook, reachable through the static instance. changeDots
 * shrinks the current dots; 0.42 s later it destroys every child of hook, instantiates dotCount
 * new dots from dotPrefab, selects the first and asks the UIGrid to reposition them. SelectedDot
 * shrinks every other dot and enlarges the chosen one.
 */
using UnityEngine;
using System.Collections;

public class UIDots : MonoBehaviour 
{
	public static UIDots instance;
	public GameObject dotPrefab;
	public Transform hook;
	public UIDots_Dot[] dotsList;
	private int tempDots;
	
	/// <summary>
	/// Sentinel outside any valid index, so the first SelectedDot call after a rebuild is never
	/// skipped as a repeat.
	/// </summary>
	private int dotNumberLast = -99;
	
	void OnDestroy(){
		for(int j = 0; j < hook.transform.childCount; j++){				
			GameObject.Destroy(hook.transform.GetChild(j).gameObject);
		}
		
		for(int i = 0; i < dotsList.Length; i++){
			dotsList[i] = null;
		}
	instance = null;
	}
	void Awake()
	{
		instance = this;
		for(int j = 0; j < hook.transform.childCount; j++){				
			GameObject.Destroy(hook.transform.GetChild(j).gameObject);
		}
	}
	public void changeDots(int dotCount)
	{
		print("changeDots " + dotCount);
		tempDots = dotCount;
		
		for(int i = 0; i < dotsList.Length; i++){
				dotsList[i].Hide();
		}
		
		StartCoroutine(addDotsAfter());
	}
	
	public void hideDots()
	{
		 StartCoroutine(hideDotsNow());
	}
	
	IEnumerator hideDotsNow()
	{
		yield return new WaitForEndOfFrame();
		
			int i = 0; 
			while(i < dotsList.Length)
			{
				dotsList[i].Hide();
				i++;
			}
	}
	
	IEnumerator addDotsAfter()
	{
		// Slightly longer than the 0.4 s hide tween, so the old dots finish shrinking before they
		// are destroyed.
		yield return new WaitForSeconds(0.42f);
		
		//change dot count...
		
		for(int j = 0; j < hook.transform.childCount; j++){				
			// Destroy is deferred to the end of the frame, so childCount stays constant and
			// indexing by j reaches every child.
			GameObject.Destroy(hook.transform.GetChild(j).gameObject);
		}
		
		AddDots(tempDots);
	}
	
	void AddDots(int dotCount)
	{
		dotsList = new UIDots_Dot[dotCount];
		
		dotNumberLast = -99;
		
		#region add_dots
		for(int i = 0; i < dotCount; i++){
			
			GameObject _GameObject = Instantiate(dotPrefab) 
				as GameObject;

			_GameObject.transform.parent = hook;
				
			_GameObject.transform.localPosition = Vector3.zero;
			_GameObject.transform.localScale = Vector3.zero;
				
			UIDots_Dot _UIDots_Dot = _GameObject.GetComponent<UIDots_Dot>();
				
			if(i == 0){
				_UIDots_Dot.selected = true;
			}
			
			dotsList[i] = _UIDots_Dot;
			_UIDots_Dot.Show();
		}
		#endregion
		
		hook.GetComponent<UIGrid>().repositionNow = true;
	}
	
	public void SelectedDot(int dotNumber)
	{
		if(dotsList.Length == 0) return;
		
		if(dotNumberLast == dotNumber) return;
		
		dotNumberLast = dotNumber;
		
		for(int i = 0; i < dotsList.Length; i++){
			if(i != dotNumber){dotsList[i].Deselect();}
		}
		
		
		// An index past the end leaves every dot deselected.
		if(dotNumber < dotsList.Length)
		{
			dotsList[dotNumber].Select();
		}
	}
}
