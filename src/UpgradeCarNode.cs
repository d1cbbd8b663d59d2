using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// One car of the garage: its name, save codes, price and spec range. Its children are
/// UpgradeCatagory objects whose own children carry the car's UpgradeNodes, and the current grade
/// is worked out from which of those nodes are bought.
/// </summary>
public class UpgradeCarNode : MonoBehaviour {

	/// <summary>
	/// Grades F to S are 0 to 6; callers compare them through int casts.
	/// </summary>
	public enum Spec
	{
		F_Spec,
		E_Spec,
		D_Spec,
		C_Spec,
		B_Spec,
		A_Spec,
		S_Spec
	}

	public string Name;
	/// <summary>
	/// Prefix of the car's save keys: "Rally" reads "RallyPurcased" and names nodes "Rally_F_Bra".
	/// </summary>
	public string CodeName;
	public int carNumber;
	public int cost;
	public Spec startSpec;
	public Spec maxSpec;
	public bool S_Spec;

	/// <summary>
	/// Stored as 1 under "<CodeName>Purcased", the key CodeChecker's unlock codes write.
	/// </summary>
	public bool Purcased {
		get { return DData.GetInt(CodeName + "Purcased") == 1; }
		set { DData.SetInt(CodeName + "Purcased", value ? 1 : 0); }
	}

	public int getStartSpec ()
	{
		return (int)startSpec;
	}

	public int getMaxSpec ()
	{
		return (int)maxSpec;
	}

	/// <summary>
	/// The grade starts at startSpec and climbs one for each spec level, from there up, whose nodes
	/// are all bought; it never passes maxSpec.
	/// </summary>
	public int getSpec ()
	{
		List<UpgradeNode> nodes = Nodes ();
		int spec = getStartSpec ();
		while (spec < getMaxSpec ()) {
			foreach (UpgradeNode node in nodes) {
				if (node.getSpec () == spec && !node.purchased) {
					return spec;
				}
			}
			spec++;
		}
		return spec;
	}

	public int getOverrideSpec ()
	{
		return getSpec ();
	}

	public string getSpecLetter (int spec)
	{
		if (spec < 0 || spec > (int)Spec.S_Spec) {
			return string.Empty;
		}
		return ((Spec)spec).ToString ().Substring (0, 1);
	}

	/// <summary>
	/// STOCK until any of the car's upgrades is bought.
	/// </summary>
	public UpgradeMgr.SPEC_MODES currentSpec {
		get {
			foreach (UpgradeNode node in Nodes ()) {
				if (node.purchased) {
					return UpgradeMgr.SPEC_MODES.UPGRADED;
				}
			}
			return UpgradeMgr.SPEC_MODES.STOCK;
		}
	}

	/// <summary>
	/// True once every upgrade of the car is bought.
	/// </summary>
	public bool HitMaxSpec {
		get {
			foreach (UpgradeNode node in Nodes ()) {
				if (!node.purchased) {
					return false;
				}
			}
			return true;
		}
	}

	public List<UpgradeNode> FSpecNodes {
		get {
			List<UpgradeNode> list = new List<UpgradeNode> ();
			foreach (UpgradeNode node in Nodes ()) {
				if (node.spec == UpgradeNode.Spec.F_Spec) {
					list.Add (node);
				}
			}
			return list;
		}
	}

	/// <summary>
	/// Every node two levels down, each loaded from its save key.
	/// </summary>
	List<UpgradeNode> Nodes ()
	{
		List<UpgradeNode> nodes = new List<UpgradeNode> ();
		foreach (Transform catagory in transform) {
			foreach (Transform t in catagory) {
				UpgradeNode node = t.GetComponent<UpgradeNode> ();
				node.LOAD ();
				nodes.Add (node);
			}
		}
		return nodes;
	}
}
