/*
 * Checks two upgrade paths by their visible effects. The first builds a car node with an Engine
 * category holding three upgrade nodes, buys them in turn and reads the car's grade and a saved
 * PlayerPrefs flag. The second registers a decal prefab under a resource path, sets up a texture
 * maker with one active car-1 layer, and steps frames to follow the layer from staging to render.
 */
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

	/// <summary>
	/// The grade test reads the saved flag back from PlayerPrefs under the key Rally_F_Tir, so
	/// purchased is set before SAVE.
	/// </summary>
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

		// The E-level turbo and one F node are bought but tires, an F node, are not. The grade
		// therefore stays at 0 while the state already reads UPGRADED.
		Buy(turbo);
		Buy(brakes);
		Assert.Equal(0, car.getSpec());
		Assert.Equal(UpgradeMgr.SPEC_MODES.UPGRADED, car.currentSpec);
		Assert.False(car.HitMaxSpec);

		// With every F node and the only E node bought, the grade reaches D_Spec, which equals
		// maxSpec, so HitMaxSpec turns true.
		Buy(tires);
		Assert.Equal(1, PlayerPrefs.GetInt("Rally_F_Tir"));
		Assert.Equal((int)UpgradeCarNode.Spec.D_Spec, car.getSpec());
		Assert.True(car.HitMaxSpec);
	}

	// RenderCar stages the layer's decal prefab for the paint camera, tinted with the layer's colour, and
	// the following frames render it into the car's TEAM1_TEXTURE and clear the stage.
	[Fact]
	public void PaintLayerIsStagedInItsColourAndRenderedToTeam1() {
		GameObject decal = Engine.Prefab("S1");
		decal.AddComponent<PaintColorGroup>();
		decal.AddComponent<MeshRenderer>().material = new Material((Shader)null);
		Resources.Register("PaintDesignes/Rally/Stripes/S1", decal);
		GameObject go = Inactive("TextureCreator");
		TextureMakerNew maker = go.AddComponent<TextureMakerNew>();
		maker._camera = go.AddComponent<Camera>();
		maker.layer_0 = new GameObject("layer_0").transform;
		maker.baseTransform = new GameObject("base").transform;
		Transform layer1 = new GameObject("layer_1").transform;
		maker.carLayers = new TextureLayer[] { new TextureLayer { layerTranform = layer1 } };
		// Location Stripes and name S1 under the car code Rally match the path registered above.
		maker.car1Layers = new TextureLayer[] { new TextureLayer { active = true, layerLocation = "Stripes", layerName = "S1", layerColor = Color.red } };
		go.SetActive(true);

		maker.RenderCar(1);
		Renderer staged = layer1.GetChild(0).renderer;
		Assert.Equal(31, staged.gameObject.layer);
		Assert.Equal(Color.red, staged.material.color);
		// Three frames bring the camera onto the team-1 target, and one more clears the staged
		// copy.
		Engine.Frames(3);
		Assert.Same(maker.target_Team1_1X, maker._camera.targetTexture);
		Assert.Equal("TEAM1_TEXTURE", maker.target_Team1_1X.name);
		Engine.Frame();
		Assert.True(staged == null);
		Assert.False(maker.busy);
		Assert.Empty(Engine.Errors);
	}
}
