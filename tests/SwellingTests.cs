/*
 * Drives four treatment chains through the Engine host. Each test builds tool scripts with Tool,
 * points each tool's next-tool field at the following tool's object, hides the pointers and
 * targets that the scripts reveal later, and then drags, taps or holds each tool, running time so
 * that the tweens finish. The asserts check which objects turn on, turn off or are destroyed,
 * where each tool slides to, and which preferences and scene the Next button leaves behind. Each
 * step relies on the previous one having shown and positioned its tool.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityHost;
using Xunit;

// Swelling, sole and bee stings; plate and rod fixation.
public class SwellingTests : World
{
	// A tool as the scene has it: its pulse (ScaleTo, which flattens scale z) off until the script turns it on.
	T Tool<T>(string name, float x, float y, bool active = true) where T : MonoBehaviour, new()
	{
		T tool = Script<T>(name);
		tool.transform.position = P(x, y);
		tool.GetComponent<ScaleTo>().enabled = false;
		// Tools that enter later in a chain start inactive and are switched on by the step before
		// them.
		tool.gameObject.SetActive(active);
		return tool;
	}

	// Swelling: cap -> picker, cotton, bottle, rub -> injection -> ice on 3 bumps -> 6 stitches -> bandage -> Next.
	[Fact]
	public void SwellingTreatedStitchedAndBandagedThenNextSavesTheLevel()
	{
		// The scenes are registered with build indexes, so loading 11 makes BumpRemoving active
		// and Next can later reach OperationScene.
		Engine.AddScene("OperationScene", 12);
		Engine.AddScene("BumpRemoving", 11);
		Application.LoadLevel(11);
		Engine.Frame();
		SwellingRemove scene = Script<SwellingRemove>("Scene", 50, 50);
		AvatarandLevelScript banner = Script<AvatarandLevelScript>("Banner", 60, 60);
		// The banner gets nine badges and nine grey backgrounds to switch among.
		Kids(banner.Badges, 9, 1000, 500);
		Kids(banner.GreyBackGrounds, 9, 1000, 510);
		banner.TargetLevel = Obj("Target").AddComponent<UnityEngine.UI.Text>();
		banner.LevelAchieved = Obj("Achieved").AddComponent<UnityEngine.UI.Text>();
		CapScaleUpdown cap = Tool<CapScaleUpdown>("Cap", 2, -2);
		PickerScript picker = Tool<PickerScript>("Picker", 2.21f, -4.01f);
		DragInjection injection = Tool<DragInjection>("Injection", 8, -4.14f, false);
		DragIceBag ice = Tool<DragIceBag>("IceBag", -8, -4.14f);
		NeedelScript needle = Tool<NeedelScript>("Needle", 8, -4.35f, false);
		BandageScript bandage = Tool<BandageScript>("Bandage", 8, -3.22f, false);
		cap.Picker = picker.gameObject;
		picker.GetComponent<BoxCollider>().enabled = false;
		// The picker gets three children with only the first active; the cotton step and the
		// bottle step turn on children 1 and 2.
		for (int i = 0; i < 3; i++) Obj(i.ToString(), picker.gameObject, 2.21f, -4.01f, i == 0);
		iTween.ScaleTo(picker.transform.GetChild(0).gameObject, iTween.Hash("x", 0.9f, "y", 0.9f, "time", 0.5f, "looptype", iTween.LoopType.pingPong));
		picker.Cotton.transform.position = P(3.5f, -1);
		picker.Bottel.transform.position = P(-2.6f, -1);
		// The bottle and CottonEffect colliders start off; the CottonEffect collider is expected
		// to come on after the bottle dip.
		picker.Bottel.GetComponent<BoxCollider>().enabled = false;
		picker.CottonEffect.transform.position = P(0, 1);
		picker.CottonEffect.GetComponent<BoxCollider>().enabled = false;
		// CottonEffect starts fully transparent, and the rub raises its alpha to at least 0.99.
		SetAlpha(picker.CottonEffect, 0);
		Kids(picker.Pbar, 1, 1000, 520);
		picker.Injection = injection.gameObject;
		injection.InjectionCollider = Box("Tip", injection.gameObject, 8, -4.14f);
		injection.DetEffect.transform.position = P(-1, 0.5f);
		Kids(injection.HappyFace, 1, 1000, 530);
		// The sad face child starts hidden; it shows 1.2 s after the injection, and the happy face
		// shows 3.5 s later.
		Kids(injection.SadFace, 1, 1000, 540, 2, false);
		// The injection's Mask is the ice bag, which the finished injection slides to x 0.
		injection.Mask = ice.gameObject;
		GameObject[] bumps = Kids(ice.bumps, 3, -2, 1);
		foreach (GameObject p in Kids(ice.bumsPointers, 3, 1000, 550)) Parts(p);
		Kids(ice.pbar, 1, 1000, 560);
		ice.NextTool = needle.gameObject;
		needle.NeedelPoint.transform.position = P(0, 2);
		// Seven wound children start hidden, and each stitch turns on the next one.
		Kids(needle.WoundS, 7, 1000, 570, 2, false);
		needle.Bandage = bandage.gameObject;
		GameObject strip = Kids(bandage.Bandages, 1, 0, 0.5f)[0];
		GameObject next = Obj("Next");
		next.AddComponent<tk2dButton>();
		foreach (GameObject o in new[] { injection.Pointer, ice.bumsPointers, ice.pbar, needle.NeedelPoint, bandage.BandagePoint, bandage.FinalScene })
			o.SetActive(false);
		// With LevelAchieved at 4 before the first frame, startup logs the event asserted below
		// and stores a TargetLevel of 6.
		PlayerPrefs.SetInt("LevelAchieved", 4);
		Engine.Frame();
		Assert.Contains("Level4/1/4", Engine.events);
		Assert.Equal(6, PlayerPrefs.GetInt("TargetLevel"));

		Engine.Tap(cap.gameObject);
		Assert.False(cap.gameObject.activeSelf);
		Assert.True(picker.GetComponent<BoxCollider>().enabled);

		// The picker dropped away from the cotton goes back and nothing advances.
		Engine.Drag(picker.gameObject, P(0, 3));
		Assert.Equal(2.21f, picker.transform.position.x, 2);
		Assert.True(picker.Cotton.activeSelf);

		Engine.Drag(picker.gameObject, picker.Cotton.transform.position);
		Assert.False(picker.Cotton.activeSelf);
		Assert.True(picker.transform.GetChild(1).gameObject.activeSelf);
		// Held over the bottle for 3 s, the picker dips once: no late dip brings the bar back after the rub.
		Hold(picker.gameObject, 150, picker.Bottel.transform.position);
		Engine.Run(2.2f);
		Assert.False(picker.Bottel.activeSelf);
		Assert.True(picker.transform.GetChild(2).gameObject.activeSelf);
		Assert.True(picker.CottonEffect.GetComponent<BoxCollider>().enabled);
		// A 110-frame hold over CottonEffect completes the rub: the picker hides and the injection
		// appears.
		Hold(picker.gameObject, 110, picker.CottonEffect.transform.position);
		Assert.False(picker.gameObject.activeSelf);
		Assert.True(Alpha(picker.CottonEffect) >= 0.99f);
		Assert.True(injection.gameObject.activeSelf);
		// After one more second the progress bar and DetolPoint are hidden.
		Engine.Run(1f);
		Assert.False(picker.Pbar.activeSelf);
		Assert.False(picker.DetolPoint.activeSelf);

		Engine.Drag(injection.gameObject, P(-1, 0.5f));
		Engine.Run(1.2f);
		Assert.True(injection.SadFace.transform.GetChild(0).gameObject.activeSelf);
		Engine.Run(3.5f);
		Assert.True(injection.HappyFace.transform.GetChild(0).gameObject.activeSelf);
		Assert.True(Alpha(injection.DetEffect) < 1f);
		Assert.Equal(0f, ice.transform.position.x, 2);

		// An 80-frame hold sweeps over the three bumps in order; every bump goes and the needle
		// appears.
		Hold(ice.gameObject, 80, bumps[0].transform.position, bumps[1].transform.position, bumps[2].transform.position);
		Assert.All(bumps, b => Assert.False(b.activeSelf));
		Assert.True(needle.gameObject.activeSelf);
		Engine.Run(1.2f);
		// After 1.2 s the ice bag is destroyed and the needle has slid to x 0.
		Assert.True(ice == null);
		Assert.Equal(0f, needle.transform.position.x, 2);

		for (int i = 0; i < 6; i++)
		{
			// Each stitch drops the needle on the same NeedelPoint; after 1 s the next wound child
			// shows, so six stitches reach child 6.
			Engine.Drag(needle.gameObject, needle.NeedelPoint.transform.position);
			Engine.Run(1f);
			Assert.True(needle.WoundS.transform.GetChild(i + 1).gameObject.activeSelf);
		}
		Assert.False(needle.gameObject.activeSelf);
		Assert.True(bandage.gameObject.activeSelf);
		Engine.Run(1f);

		// Dropped on the strip, the bandage grows it to y scale 1 within 2.2 s, hides the Clock
		// and shows FinalScene and the balloons.
		Engine.Drag(bandage.gameObject, strip.transform.position);
		Engine.Run(2.2f);
		Assert.Equal(1f, strip.transform.localScale.y, 2);
		Assert.False(bandage.Clock.activeSelf);
		Assert.True(bandage.FinalScene.activeSelf);
		Assert.True(bandage.BalloonParticles.activeSelf);

		// Next stores GameLevel 4, raises LevelAchieved from 4 to 5, shows it on the banner and
		// opens OperationScene.
		Click(scene.gameObject, "NextButton", next);
		Assert.Equal(4, PlayerPrefs.GetInt("GameLevel"));
		Assert.Equal(5, PlayerPrefs.GetInt("LevelAchieved"));
		Assert.Equal("5", banner.LevelAchieved.text);
		Assert.Equal("OperationScene", SceneManager.GetActiveScene().name);
		NoErrors();
	}

	// Fixation: plate onto its place -> 2 rods -> screws -> 6 turns -> Next; Next with LevelAchieved reaching its target stays for LevelUp.
	[Fact]
	public void PlateRodsScrewsAndTurnsShowNextAndNextOnTargetShowsLevelUp()
	{
		SwellingRemove scene = Script<SwellingRemove>("Scene", 50, 50);
		// isBumpRemove selects the fixation chain, which logs a different event and slides the
		// scene's picker to x 2.48 within 0.8 s.
		scene.isBumpRemove = true;
		AvatarandLevelScript banner = Script<AvatarandLevelScript>("Banner", 60, 60);
		Kids(banner.Badges, 9, 1000, 500);
		Kids(banner.GreyBackGrounds, 9, 1000, 510);
		// LevelBadges and Rank are added because the level-up path is asserted below.
		Kids(banner.LevelBadges, 9, 1000, 520);
		banner.TargetLevel = Obj("Target").AddComponent<UnityEngine.UI.Text>();
		banner.LevelAchieved = Obj("Achieved").AddComponent<UnityEngine.UI.Text>();
		banner.Rank = Obj("Rank").AddComponent<UnityEngine.UI.Text>();
		SteelPlateDrag plate = Tool<SteelPlateDrag>("Plate", -0.318f, -3.894f);
		DragRod rod = Tool<DragRod>("Rod", 8, -4.41f);
		DragScrew screw = Tool<DragScrew>("Screw", 8, -4.13f);
		DragScrewDriver driver = Tool<DragScrewDriver>("Driver", 8, -4.19f);
		plate.Tray.transform.position = P(-0.32f, 2);
		// The plate's field named Screw holds the rod tool, which it slides in to x -0.12 once
		// placed.
		plate.Screw = rod.gameObject;
		// Both rods start hidden, and each drop of the rod tool shows the rod it lands on.
		GameObject[] rods = Kids(rod.Rods, 2, -1, 1, 2, false);
		rod.Screw = screw.gameObject;
		GameObject[] screws = Kids(screw.Screw, 6, -2.5f, -1, 1, false);
		screw.ScrewDriver = driver.gameObject;
		// The driver shares the screw holder, so it turns the same six screws the screw tool
		// placed.
		driver.Screw = screw.Screw;
		Kids(driver.ScrewAfterTigt, 6, 1000, 530, 2, false);
		Box("Tip", driver.gameObject, 8, -4.19f, false);
		GameObject next = Obj("NextButton");
		next.AddComponent<tk2dButton>();
		foreach (GameObject o in new[] { plate.SteelPointer, rod.Pointer, screw.Pointer, driver.Pointer, driver.ScrewDriverAnim, banner.LevelUp })
			o.SetActive(false);
		PlayerPrefs.SetInt("LevelAchieved", 5);
		Engine.Run(0.8f);
		Assert.Contains("Level4/1/2", Engine.events);
		Assert.Equal(2.48f, scene.picker.transform.position.x, 2);

		Engine.Drag(plate.gameObject, plate.Tray.transform.position);
		Engine.Run(0.6f);
		// Once the plate is placed its collider is removed.
		Assert.True(plate.GetComponent<BoxCollider>() == null);
		Assert.Equal(-0.12f, rod.transform.position.x, 2);

		foreach (GameObject r in rods)
		{
			Engine.Drag(rod.gameObject, r.transform.position);
			Assert.True(r.activeSelf);
			Engine.Run(0.8f);
		}
		// After both rods the rod tool is destroyed and the screw tool has slid to x 0.
		Assert.True(rod == null);
		Assert.Equal(0f, screw.transform.position.x, 2);

		foreach (GameObject s in screws)
		{
			Engine.Drag(screw.gameObject, s.transform.position);
			Assert.True(s.activeSelf);
			Engine.Run(0.8f);
		}
		Assert.True(screw == null);
		Assert.Equal(0f, driver.transform.position.x, 2);

		// Each turn shows ScrewDriverAnim; after 1.3 s the loose screw hides and its tightened
		// counterpart shows.
		for (int i = 0; i < 6; i++)
		{
			Engine.Drag(driver.gameObject, screws[i].transform.position);
			Assert.True(driver.ScrewDriverAnim.activeSelf);
			Engine.Run(1.3f);
			Assert.False(screws[i].activeSelf);
			Assert.True(driver.ScrewAfterTigt.transform.GetChild(i).gameObject.activeSelf);
		}
		Engine.Run(0.5f);
		// Half a second after the sixth turn the large bone is rotated to 9 degrees on z, the
		// clock hides, balloons show, Next slides to x 2.49 and the driver is destroyed.
		Assert.Equal(9f, driver.LargeBone.transform.rotation.eulerAngles.z, 1);
		Assert.False(driver.Clock.activeSelf);
		Assert.True(driver.Baloons.activeSelf);
		Assert.Equal(2.49f, driver.Next.transform.position.x, 2);
		Assert.True(driver == null);

		// LevelAchieved goes from 5 to 6, GameLevel is reset to 0, LevelUp shows with rank Intern.
		Click(scene.gameObject, "NextButton", next);
		Assert.Equal(6, PlayerPrefs.GetInt("LevelAchieved"));
		Assert.Equal(0, PlayerPrefs.GetInt("GameLevel"));
		Assert.True(banner.LevelUp.activeSelf);
		Assert.Equal("Intern", banner.Rank.text);
		Engine.Run(3.5f);
		// No scene is registered in this test, and after the level-up delay the active scene name
		// is expected to be empty.
		Assert.Equal("", SceneManager.GetActiveScene().name);
		NoErrors();
	}

	// Bee stings: spray 3 bees (each falls dead) -> bottle, picker, cotton in; bottle cap -> spray until the bar fills -> picker in.
	[Fact]
	public void BeesSprayedThenDetolSprayedBringsThePickerIn()
	{
		BeeSpray spray = Tool<BeeSpray>("Spray", 8, -2.79f);
		BottelDrag bottle = Tool<BottelDrag>("Bottle", 8, -2.89f, false);
		BottelCapItween cap = Tool<BottelCapItween>("Cap", -2.6f, -1.5f);
		BottelCapScript pickerCap = Tool<BottelCapScript>("PickerCap", 3, -1.5f);
		// The picker is a boxed object with parts, hidden and with its collider off until its cap
		// is tapped.
		GameObject picker = Parts(Box("Picker", null, 8, -3.25f, false));
		picker.GetComponent<BoxCollider>().enabled = false;
		Obj("Mist", spray.gameObject, 8, -2.79f, false);
		// One picker object is shared by the spray, the bottle and the picker cap; one bottle
		// object is shared by the spray and the bottle cap.
		spray.picker = bottle.Picker = pickerCap.PickerGameObject = picker;
		spray.DetolBottel = cap.bottel = bottle.gameObject;
		bottle.GetComponent<BoxCollider>().enabled = false;
		GameObject[] bees = { spray.Bee1, spray.Bee2, spray.Bee3 };
		Vector3[] places = { P(-2, 1), P(0, 2.5f), P(2.5f, 1.5f) };
		DeadBeeAnim[] dead = new DeadBeeAnim[3];
		for (int i = 0; i < 3; i++)
		{
			bees[i].transform.position = places[i];
			// Each bee gets a hidden Dead child carrying DeadBeeAnim at the bee's own position.
			dead[i] = Obj("Dead", bees[i], places[i].x, places[i].y, false).AddComponent<DeadBeeAnim>();
		}
		bottle.SprayPoint.transform.position = P(0, 0);
		Kids(bottle.Pbar, 1, 1000, 500);
		foreach (GameObject o in new[] { bottle.SprayPoint, bottle.Pbar, bottle.DrayerParticles, spray.Cotton })
			o.SetActive(false);
		Engine.Run(0.8f);
		Assert.Equal(2.32f, spray.transform.position.x, 2);

		for (int i = 0; i < 3; i++)
		{
			// Spraying a bee stops its Animator; 1.6 s later its renderer and collider are off,
			// and 0.8 s after that its dead child is hidden again at local y -7.
			Engine.Drag(spray.gameObject, places[i]);
			Assert.False(bees[i].GetComponent<Animator>().enabled);
			Engine.Run(1.6f);
			Assert.False(bees[i].GetComponent<MeshRenderer>().enabled);
			Assert.False(bees[i].GetComponent<BoxCollider>().enabled);
			Engine.Run(0.8f);
			Assert.False(dead[i].gameObject.activeSelf);
			Assert.Equal(-7f, dead[i].transform.localPosition.y, 2);
		}
		// After the third bee the spray hides, the cotton shows and the bottle has slid to x -2.6.
		Assert.False(spray.gameObject.activeSelf);
		Assert.True(spray.Cotton.activeSelf);
		Assert.Equal(-2.6f, bottle.transform.position.x, 2);

		// The bottle cannot be taken before its cap is off.
		Engine.Drag(bottle.gameObject, P(0, 0));
		Assert.False(bottle.SprayPoint.activeSelf);
		Engine.Tap(cap.gameObject);
		Assert.False(cap.gameObject.activeSelf);
		// A 110-frame hold at the spray point fills the bar: the bottle and bar hide, and the
		// picker appears and slides to x 2.48.
		Hold(bottle.gameObject, 110, P(0, 0));
		Assert.False(bottle.gameObject.activeSelf);
		Assert.False(bottle.Pbar.activeSelf);
		Assert.True(picker.activeSelf);
		Engine.Run(0.8f);
		Assert.Equal(2.48f, picker.transform.position.x, 2);

		Engine.Tap(pickerCap.gameObject);
		Assert.False(pickerCap.gameObject.activeSelf);
		Assert.True(picker.GetComponent<BoxCollider>().enabled);
		NoErrors();
	}

	// Fat removal and sole stitching: suction gun on 2 places x 22 fat pieces -> needle in; 6 stitches -> bandage in.
	[Fact]
	public void SuctionTakesAllFatThenSixSoleStitchesBringTheBandage()
	{
		DragSuctionGun gun = Tool<DragSuctionGun>("Gun", 0, -3.72f);
		SoleNeedelScript needle = Tool<SoleNeedelScript>("Needle", -8, -3.53f);
		// The nozzle child starts hidden.
		Obj("Nozzle", gun.gameObject, 0, -3.72f, false);
		GameObject[][] fat = new GameObject[2][];
		for (int f = 0; f < 2; f++)
		{
			GameObject place = Obj(f.ToString(), gun.Fat);
			fat[f] = new GameObject[22];
			// Two fat places each get 22 pieces, placed at x 0 and x 1.
			for (int i = 0; i < 22; i++) fat[f][i] = Obj(i.ToString(), place, f, 1);
		}
		gun.NextTool = needle.gameObject;
		GameObject[] wounds = Kids(needle.WoundS, 7, -3, 1, 1, false);
		wounds[0].SetActive(true);
		// Only the first wound is shown, and the colliders of the other six are off.
		for (int i = 1; i < 7; i++) wounds[i].GetComponent<BoxCollider>().enabled = false;
		foreach (GameObject o in new[] { gun.Pointer, needle.NeedelPoint, needle.Bandage })
			o.SetActive(false);
		Engine.Frame();

		// The first drop clears place 0 within 6.5 s, leaves place 1 untouched and returns the gun
		// to y -3.39.
		Engine.Drag(gun.gameObject, P(-0.15f, 0.72f));
		Engine.Run(6.5f);
		Assert.All(fat[0], p => Assert.False(p.activeSelf));
		Assert.True(fat[1][0].activeSelf);
		Assert.Equal(-3.39f, gun.transform.position.y, 2);
		Engine.Drag(gun.gameObject, P(0.35f, 1.19f));
		Engine.Run(6.5f);
		Assert.True(gun == null);
		// After the second place the gun and its Fat holder are destroyed, and the needle has slid
		// in to x 0.
		Assert.True(gun.Fat == null);
		Assert.Equal(0f, needle.transform.position.x, 2);

		for (int i = 0; i < 6; i++)
		{
			// Each stitch turns off the wound's collider at once; 0.7 s later that wound hides and
			// the next one shows.
			Engine.Drag(needle.gameObject, wounds[i].transform.position);
			Assert.False(wounds[i].GetComponent<BoxCollider>().enabled);
			Engine.Run(0.7f);
			Assert.False(wounds[i].activeSelf);
			Assert.True(wounds[i + 1].activeSelf);
		}
		Assert.False(needle.gameObject.activeSelf);
		Assert.True(needle.Bandage.activeSelf);
		Engine.Run(0.8f);
		Assert.Equal(2.64f, needle.Bandage.transform.position.x, 2);
		NoErrors();
	}
}
