using UnityEngine;
using UnityHost;
using Xunit;

// Injection -> sole needle -> bandage; the knee's tissue wiping the blood.
public class StitchToolsTests : World
{
	// The injection onto its point brings the needle (its Scalpel, slid to the needle's own x 2.51);
	// 6 stitches bring the bandage. DragNeedle is the very same code as DragSoleNeedle (same fields,
	// positions, tweens and callbacks), so playing DragSoleNeedle covers both.
	[Fact]
	public void InjectionThenSixSoleStitchesBringTheBandage()
	{
		// The injection starts at (2.03, -3.29), the same spot it must return to when dropped away
		// from its point.
		InjectionOperationScript injection = Script<InjectionOperationScript>("Injection", 2.03f, -3.29f);
		DragSoleNeedle needle = Script<DragSoleNeedle>("Needle", 8, -3.53f);
		injection.isSwelling = true;
		// Three children are created because the test later reads child 1's scale and child 2's
		// local position.
		for (int i = 0; i < 3; i++) Obj(i.ToString(), injection.gameObject, 2.03f, -3.29f);
		injection.InjectionPoint.transform.position = P(1.97f, 0.49f);
		// The collider starts disabled so the first frame can be seen to enable it.
		injection.InjectionPoint.GetComponent<BoxCollider>().enabled = false;
		// This is the object the injection brings in once it is done.
		injection.Scalpel = needle.gameObject;
		GameObject[] wounds = new GameObject[7];
		// Seven wound boxes are stacked 0.25 apart, from y 1.25 down to -0.25, and only the first
		// is active. Stitch i checks wound i + 1, so six stitches need seven wounds.
		for (int i = 0; i < 7; i++) wounds[i] = Box(i.ToString(), needle.WoundS, 1.2f, 1.25f - 0.25f * i, i == 0);
		foreach (GameObject o in new[] { injection.InjectionPoint, injection.StarParticles, needle.gameObject, needle.NeedelPoint, needle.WoundS, needle.Bandage, needle.StarParticles })
			o.SetActive(false);
		// One frame lets Start run with every piece hidden, as the scene holds them.
		Engine.Frame();
		Assert.True(injection.InjectionPoint.GetComponent<BoxCollider>().enabled);

		// The injection dropped away from its point goes back; the point hides, no needle comes.
		Engine.Drag(injection.gameObject, P(-4, 2));
		Assert.Equal(P(2.03f, -3.29f), injection.transform.position);
		Assert.False(injection.InjectionPoint.activeSelf);
		Assert.False(needle.gameObject.activeSelf);

		Engine.Drag(injection.gameObject, P(1.97f, 0.49f));
		Assert.Equal(P(1.97f, 0.49f), injection.transform.position);
		Assert.False(injection.InjectionPoint.activeSelf);
		Engine.Run(1.1f);
		// After 1.1 s the child-1 scale has pressed down to 0.03 and child 2 has moved to local y
		// 0.43.
		Assert.Equal(0.03f, injection.transform.GetChild(1).localScale.y, 2);
		Assert.Equal(0.43f, injection.transform.GetChild(2).localPosition.y, 2);
		Assert.True(injection.StarParticles.activeSelf);
		Engine.Run(0.8f);
		// The injection slides off to x -7 while the needle slides in to x 2.51.
		Assert.Equal(-7f, injection.transform.position.x, 2);
		Assert.True(needle.gameObject.activeSelf);
		Assert.Equal(2.51f, needle.transform.position.x, 2);

		for (int i = 0; i < 6; i++)
		{
			Engine.Drag(needle.gameObject, wounds[i].transform.position);
			Assert.False(needle.CloseWound.activeSelf);
			Assert.True(needle.WoundS.activeSelf);
			Assert.False(wounds[i].GetComponent<BoxCollider>().enabled);
			Engine.Run(0.6f);
			Assert.False(wounds[i].activeSelf);
			Assert.True(wounds[i + 1].activeSelf);
			// The needle goes back to its start only while stitches remain. After the sixth it is
			// hidden instead.
			if (i < 5) Assert.Equal(P(2.51f, -3.53f), needle.transform.position);
		}
		Assert.Equal(6, needle.count);
		Assert.False(needle.gameObject.activeSelf);
		Assert.True(needle.StarParticles.activeSelf);
		Assert.True(needle.Bandage.activeSelf);
		Engine.Run(0.8f);
		// The bandage slides in to x 2.64.
		Assert.Equal(2.64f, needle.Bandage.transform.position.x, 2);
		NoErrors();
	}

	// The tissue held on the blood fades it while the bar grows; when faint the blood, the dust pointer and
	// the bar go, the next tool slides in and the tissue box slides out and is destroyed.
	[Fact]
	public void TissueWipesTheBloodThenBringsTheNextTool()
	{
		DragTissue1 tissue = Script<DragTissue1>("Tissue");
		GameObject box = tissue.TissueBox, blood = tissue.Blood;
		box.GetComponent<BoxCollider>().enabled = false;
		box.transform.position = P(-4, -4);
		// The tissue sits in its box at local (-0.09, 0.74). With the box at (-4, -4), that puts
		// its return spot at (-4.09, -3.26).
		tissue.transform.SetParent(box.transform);
		tissue.transform.localPosition = P(-0.09f, 0.74f);
		tissue.GetComponent<MeshRenderer>().enabled = false;
		blood.transform.position = P(0, 2);
		// The bar gets one fill child, starting empty.
		GameObject fill = Kids(tissue.pbar, 1, 1000, 500)[0];
		fill.transform.localScale = new Vector3(1, 0, 1);
		tissue.NextTool.transform.position = P(8, -4);
		foreach (GameObject o in new[] { tissue.DustPointer, tissue.pbar, tissue.NextTool, tissue.StarParticles })
			o.SetActive(false);
		Engine.Frame();

		// The tissue dropped away from the blood goes back into its box, hidden; the blood stays.
		Engine.Drag(tissue.gameObject, P(4, 2));
		Assert.Equal(P(-4.09f, -3.26f), tissue.transform.position);
		Assert.False(tissue.GetComponent<MeshRenderer>().enabled);
		Assert.False(tissue.DustPointer.activeSelf);
		Assert.Equal(1f, blood.GetComponent<tk2dSprite>().color.a);
		Assert.Equal(0f, fill.transform.localScale.y);
		Assert.False(tissue.NextTool.activeSelf);

		Engine.Press(tissue.transform.position);
		Engine.Move(blood.transform.position);
		// Press and move put the held tissue on the blood for 40 frames.
		Engine.Frame(40);
		Assert.True(tissue.GetComponent<MeshRenderer>().enabled);
		Assert.True(tissue.GetComponent<AudioSource>().enabled);
		Assert.True(tissue.pbar.activeSelf);
		// Each frame takes 0.011 off the blood alpha and adds 0.013 to the fill. After 40 frames
		// the alpha is 0.56 and the fill 0.52.
		Assert.Equal(1f - 0.011f * 40, blood.GetComponent<tk2dSprite>().color.a, 3);
		Assert.Equal(0.013f * 40, fill.transform.localScale.y, 3);
		// Forty more frames at the same rate take the alpha to 0.12.
		Engine.Frame(40);
		Engine.Release();
		Engine.Frame();
		Assert.False(blood.activeSelf);
		// Unity's == reports a destroyed object as null.
		Assert.True(tissue.DustPointer == null);
		Assert.False(tissue.pbar.activeSelf);
		Assert.Equal(0f, fill.transform.localScale.y);
		Assert.True(tissue.StarParticles.activeSelf);
		Assert.True(tissue.NextTool.activeSelf);
		Engine.Run(0.6f);
		Assert.Equal(0f, tissue.NextTool.transform.position.x, 2);
		// The box and the tissue under it are both destroyed once the next tool is in.
		Assert.True(box == null);
		Assert.True(tissue == null);
		NoErrors();
	}
}
