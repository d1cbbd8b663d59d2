using UnityEngine;

/// <summary>
/// A row of the head-to-head results grid.
/// </summary>
public class H2HResultslTab : MonoBehaviour {

	public UILabel Team1Lable;
	public UILabel Team2Lable;
	public UILabel Score1Lable;
	public UILabel Score2Lable;
	public UILabel RoundLable;
}
