/*
 * Groups the scene references of a car upgrade screen: three upgrade nodes, each with a label, a
 * background and a pair of current and next sliders, plus name, cost, panel and button objects. It
 * declares no methods.
 */
using UnityEngine;

public class GarageUpgradePanel : MonoBehaviour
{
    public GameObject CarName;
    public GameObject Box;
    public GameObject DriveTrain;
    public GameObject UpgradeNode1;
    public GameObject UpgradeNode1_lable;
    public GameObject UpgradeNode1_BG;
    public UISlider UpgradeNode1_CurrentBar;
    public UISlider UpgradeNode1_NextBar;
    public GameObject UpgradeNode2;
    public GameObject UpgradeNode2_lable;
    public GameObject UpgradeNode2_BG;
    public UISlider UpgradeNode2_CurrentBar;
    public UISlider UpgradeNode2_NextBar;
    public GameObject UpgradeNode3;
    public GameObject UpgradeNode3_lable;
    public GameObject UpgradeNode3_BG;
    public UISlider UpgradeNode3_CurrentBar;
    public UISlider UpgradeNode3_NextBar;
    public GameObject UpgradeCostLable;
    public GameObject UpgradeCostTag;
    public GameObject MainPanel;
    public GameObject UpgradeButtons;
    private CarInfo _carinfo;
}
