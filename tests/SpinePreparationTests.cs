using UnityEngine;
using UnityHost;
using Xunit;

// Spine preparation, one tool after another: cap -> shirt -> oxygen mask -> stethoscope -> Next.
public class SpinePreparationTests : World
{
	// A tool as the scene has it: its pulse (ScaleTo, which sets scale z to 0, so no z overlap) off until the script turns it on.
	T Tool<T>(string name, float x, float y) where T : MonoBehaviour, new()
	{
		T tool = Script<T>(name, x, y);
		tool.GetComponent<ScaleTo>().enabled = false;
		return tool;
	}

	// Each tool waits (collider off) at its place until the one before enables it; the mask brings the stethoscope in.
	[Fact]
	public void CapShirtMaskThenStethoscopeBringNext()
	{
		SoundEffectHelper sound = Script<SoundEffectHelper>("Sound", 60, 60);
		// Cap and shirt share one spot. The shirt's collider starts off, so only the cap can be
		// taken first.
		DragCap cap = Tool<DragCap>("Cap", -1.110303f, -4.0211f);
		DragShirt shirt = Tool<DragShirt>("Shirt", -1.110303f, -4.0211f);
		DragOxygenMask mask = Tool<DragOxygenMask>("OxygenMask", 0, -4.0211f);
		DragStethoScop stethoscope = Tool<DragStethoScop>("Stethoscope", 8, -4.0211f);
		// Each field set here gets the tool that comes next: cap, then shirt, then mask, then
		// stethoscope.
		cap.StethoScop = shirt.gameObject;
		shirt.Mask = mask.gameObject;
		mask.Electrodes = stethoscope.gameObject;
		foreach (MonoBehaviour t in new MonoBehaviour[] { shirt, mask })
		{
			t.GetComponent<BoxCollider>().enabled = false;
			t.GetComponent<Animator>().enabled = false;
		}
		foreach (GameObject o in new[] { cap.Pointer, cap.Cap, shirt.Pointer, shirt.Shirt, shirt.ShirtAfterPick,
			mask.Pointer, mask.MaskAfterPick, stethoscope.Pointer, stethoscope.StethoScop, stethoscope.StethoScopAfterPick, stethoscope.BaloonParticle })
			o.SetActive(false);
		Engine.Frame();

		// A cap dropped away from its pointer goes back and nothing advances.
		Engine.Drag(cap.gameObject, P(3, 2));
		Engine.Run(0.5f);
		// A missed drop puts the cap back at its start (-1.11, -4.02) at full scale.
		Assert.Equal(-1.11f, cap.transform.position.x, 2);
		Assert.Equal(-4.02f, cap.transform.position.y, 2);
		Assert.Equal(1f, cap.transform.localScale.x, 2);
		Assert.False(cap.Pointer.activeSelf);
		Assert.False(cap.Cap.activeSelf);
		Assert.True(cap.Hairs.activeSelf);
		Assert.False(shirt.GetComponent<BoxCollider>().enabled);

		Engine.Drag(cap.gameObject, P(-0.45f, 3.35f));
		Assert.True(cap.Cap.activeSelf);
		Assert.False(cap.Hairs.activeSelf);
		Engine.Run(0.6f);
		// Once placed, the cap shrinks to scale 0 and enables the shirt.
		Assert.Equal(0f, cap.transform.localScale.x, 2);
		Assert.True(cap.ToolParticle.activeSelf);
		Assert.True(sound.GetComponent<AudioSource>().playing);
		Assert.True(shirt.GetComponent<BoxCollider>().enabled);
		Assert.True(shirt.GetComponent<Animator>().enabled);
		Assert.False(mask.GetComponent<BoxCollider>().enabled);

		Engine.Drag(shirt.gameObject, P(-0.31f, -0.28f));
		Assert.True(shirt.Shirt.activeSelf);
		Assert.True(shirt.ShirtAfterPick.activeSelf);
		Engine.Run(0.6f);
		Assert.True(shirt.ToolParticle.activeSelf);
		Assert.True(mask.GetComponent<BoxCollider>().enabled);
		Assert.True(mask.GetComponent<Animator>().enabled);
		// The shirt's script removes itself once the shirt is on.
		Assert.True(shirt.GetComponent<DragShirt>() == null);
		Assert.Equal(8f, stethoscope.transform.position.x, 2);

		Engine.Drag(mask.gameObject, P(-1.17f, 1.42f));
		Engine.Run(0.6f);
		Assert.Equal(-1.17f, mask.transform.position.x, 2);
		// The mask settles at y 0.42, one below the drop point at 1.42.
		Assert.Equal(0.42f, mask.transform.position.y, 2);
		Assert.True(mask.MaskAfterPick.activeSelf);
		Assert.False(mask.GetComponent<MeshRenderer>().enabled);
		Assert.True(mask.ToolParticle.activeSelf);
		Engine.Run(1f);
		Assert.Equal(1.1f, stethoscope.transform.position.x, 2);
		// Next waits off screen (x > 900) and comes in at x 2.47 after the stethoscope.
		Assert.True(stethoscope.NextButton.transform.position.x > 900);

		Engine.Drag(stethoscope.gameObject, P(-0.22f, 0.66f));
		Assert.True(stethoscope.StethoScop.activeSelf);
		Assert.False(stethoscope.Pointer.activeSelf);
		Engine.Run(1.2f);
		Assert.True(stethoscope.BaloonParticle.activeSelf);
		Assert.True(stethoscope.ToolParticle.activeSelf);
		Assert.Equal(2.47f, stethoscope.NextButton.transform.position.x, 2);
		NoErrors();
	}
}
