using UnityEngine;
using Xunit;

public class UpgradesTests : GameTest {
	static UpgradeNode Node(Transform catagory, string title, UpgradeNode.Spec spec) {
		GameObject go = new GameObject(title);
		go.transform.parent = catagory;
		UpgradeNode node = go.AddComponent<UpgradeNode>();
		node.Title = title;
		node.spec = spec;
		node.Setup();
		return node;
	}

	static void Buy(UpgradeNode node) {
		node.purchased = true;
		node.SAVE();
	}

	// The grade rises one level only when every node of the level below is bought, and stops at maxSpec.
	[Fact]
	public void SpecGradeFollowsBoughtUpgrades() {
		UpgradeCarNode car = new GameObject("Rally").AddComponent<UpgradeCarNode>();
		car.CodeName = "Rally";
		car.startSpec = UpgradeCarNode.Spec.F_Spec;
		car.maxSpec = UpgradeCarNode.Spec.D_Spec;
		Transform engine = new GameObject("Engine").transform;
		engine.parent = car.transform;
		UpgradeNode brakes = Node(engine, "Brakes", UpgradeNode.Spec.F_Spec);
		UpgradeNode tires = Node(engine, "Tires", UpgradeNode.Spec.F_Spec);
		UpgradeNode turbo = Node(engine, "Turbo", UpgradeNode.Spec.E_Spec);
		Assert.Equal(UpgradeMgr.SPEC_MODES.STOCK, car.currentSpec);

		Buy(turbo);
		Buy(brakes);
		Assert.Equal(0, car.getSpec());
		Assert.Equal(UpgradeMgr.SPEC_MODES.UPGRADED, car.currentSpec);
		Assert.False(car.HitMaxSpec);

		Buy(tires);
		Assert.Equal(1, PlayerPrefs.GetInt("Rally_F_Tir"));
		Assert.Equal((int)UpgradeCarNode.Spec.D_Spec, car.getSpec());
		Assert.True(car.HitMaxSpec);
	}
}
