using UnityEngine;

/// <summary>
/// The top bar prefab: the bar and the cash button slide in separately, and prize messages fly to
/// its coin and ball targets.
/// </summary>
public class TopBar : MonoBehaviour
{
	public Transform barTrans;
	public Transform cashTrans;
	public CashButton _CashButton;
	public Transform CashMessageTarget;
	public Transform ballMessageTarget;
}
