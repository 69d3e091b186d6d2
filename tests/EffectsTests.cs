/*
 * Checks the generic animation scripts by placing each in a test world, setting its public fields
 * and advancing the engine by frames or by seconds. Each test reads back scale, position,
 * rotation, alpha or active state at fixed times. Where a script calls a named method on a target
 * object when it ends, the test wires it to a ClockWait's ShowClock and then expects the Clock
 * child to be shown. Game.isExpert and Time.timeScale are static, so a test that sets them changes
 * them for every script in that test.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityHost;
using Xunit;

// Scene effects: each helper animates its object as its fields say and, where set, calls its target when done.
public class EffectsTests : World
{
	/// <summary>
	/// Lets the fader checks pass the script itself, since alpha is read through its GameObject.
	/// </summary>
	static float Alpha(Component c) => Alpha(c.gameObject);

	[Fact]
	public void ScalersPulseAndCallTheirTargetWhenDone()
	{
		ScaleTo pulse = Script<ScaleTo>("Pulse");
		// The asserted extremes are each one Speed step past a bound: 1.2 + 0.05 = 1.25 at the top
		// and 0.8 + 0.05 = 0.85 at the bottom, all within 25 frames.
		pulse.ScaleUp = 1.2f; pulse.ScaleDown = 0.8f; pulse.Speed = 0.05f;
		ScaleUpDown loop = Script<ScaleUpDown>("Loop", 5);
		loop.xScale = 2; loop.yScale = 2; loop.time = 1;
		ScaleUpdown breathe = Script<ScaleUpdown>("Breathe", 10);
		DropDownThenAnnimate drop = Script<DropDownThenAnnimate>("Drop", 15);
		ClockWait clock = Script<ClockWait>("ClockWait", 20);
		clock.Loading.SetActive(false);
		ScaleUpDownNew once = Script<ScaleUpDownNew>("Once", 25);
		once.ScaleToOnceFlag = true; once.callFuncOnEnd = true; once.xScale = 3; once.yScale = 3; once.time = 0.8f;
		once.targetObject = clock.gameObject; once.targetFunction = "ShowClock";

		List<float> sizes = new List<float>();
		for (int i = 0; i < 25; i++) { Engine.Frame(); sizes.Add(pulse.transform.localScale.y); }
		Assert.Equal(0.85f, sizes.Min(), 3);
		Assert.Equal(1.25f, sizes.Max(), 3);
		// The Clock must still be hidden here, so the later check proves that ShowClock was
		// reached through the end call.
		Assert.False(clock.Clock.activeSelf);

		Game.isExpert = true;
		Engine.Run(0.5f);
		Assert.Equal(2f, loop.transform.localScale.x, 1);
		Assert.Equal(0.8f, breathe.transform.localScale.x, 1);
		Assert.Equal(1f, drop.transform.localScale.x, 1);
		Assert.Equal(3f, once.transform.localScale.x, 2);
		Assert.True(clock.Clock.activeSelf);

		Engine.Run(1f);
		Assert.Equal(1f, loop.transform.localScale.x, 1);
		Engine.Run(0.6f);
		Assert.Equal(0.5f, drop.transform.localScale.x, 2);
		NoErrors();
	}

	[Fact]
	public void MoversSlideInOutAndFollowTheMouse()
	{
		moveTo slide = Script<moveTo>("Slide");
		// MoveToFlag goes to an absolute point, so Slide ends at exactly (3, 2).
		slide.MoveToFlag = true; slide.xPos = 3; slide.yPos = 2; slide.time = 1;
		BannermoveTo banner = Script<BannermoveTo>("Banner", 0, 5);
		// MoveByFlag adds to the start point: (0, 5) plus (-2, -1) gives (-2, 4), as asserted
		// below.
		banner.MoveByFlag = true; banner.xPos = -2; banner.yPos = -1; banner.time = 1;
		ClockWait clock = Script<ClockWait>("ClockWait", 20);
		clock.Loading.SetActive(false);
		moveToNew call = Script<moveToNew>("Call", 0, -5);
		call.MoveToFlag = true; call.callFuncOnEnd = true; call.xPos = 1; call.yPos = -5; call.time = 0.5f;
		call.targetObject = clock.gameObject; call.targetFunction = "ShowClock";
		BannermoveToNew leave = Script<BannermoveToNew>("Leave", 4, 4);
		leave.gameObject.SetActive(false);
		leave.MoveOutOfScreen = true;
		MoveFromRightThenAnnimate enter = Script<MoveFromRightThenAnnimate>("Enter", 2, 1);
		ItweenPosition drop = Script<ItweenPosition>("Drop", 7, 3);

		Game.isExpert = true;
		// With the time scale at zero, one frame only places Enter at x 15 without moving it.
		// After the scale goes back to 1, Enter slides home to its start x of 2.
		Time.timeScale = 0;
		Engine.Frame();
		Assert.Equal(15f, enter.transform.position.x, 3);
		Time.timeScale = 1;
		leave.gameObject.SetActive(true);
		Engine.Run(1f);
		Assert.Equal(new Vector3(3, 2, 0).ToString(), slide.transform.position.ToString());
		Assert.Equal(new Vector3(-2, 4, 0).ToString(), banner.transform.position.ToString());
		Assert.Equal(-10f, leave.transform.position.x, 1);
		Assert.Equal(2f, enter.transform.position.x, 1);
		Assert.Equal(-4.23f, drop.transform.position.y, 2);
		Assert.True(clock.Clock.activeSelf);
		Engine.Run(0.3f);
		Assert.True(enter.transform.localScale.x < 1f);

		OnlyDrag free = Script<OnlyDrag>("Free", -6, -3);
		Engine.Frame();
		Engine.Press(free.transform.position);
		Assert.Equal(1.2f, free.transform.localScale.x);
		Assert.True(free.GetComponent<AudioSource>().playing);
		Engine.Move(new Vector3(-4, 0, 0));
		Engine.Frame();
		Engine.Release();
		Assert.Equal(new Vector3(-4, 0, 0).ToString(), free.transform.position.ToString());
		Assert.Equal(1f, free.transform.localScale.x);
		NoErrors();
	}

	[Fact]
	public void MoversByAnAmountKeepTheirFrozenAxis()
	{
		MonoBehaviour[] keepY = { Script<moveTo>("Y1", 0, 5), Script<BannermoveTo>("Y2", 0, 5), Script<moveToNew>("Y3", 0, 5), Script<BannermoveToNew>("Y4", 0, 5) };
		MonoBehaviour[] keepX = { Script<moveTo>("X1", 4), Script<BannermoveTo>("X2", 4), Script<moveToNew>("X3", 4), Script<BannermoveToNew>("X4", 4) };
		foreach (MonoBehaviour m in keepY.Concat(keepX))
		{
			Set(m, "MoveByFlag", true); Set(m, "xPos", 2f); Set(m, "yPos", 2f); Set(m, "time", 1f);
			// Each mover keeps one coordinate. Y1 to Y4 start at (0, 5) and, moved by (2, 2) with
			// y frozen, end at (2, 5). X1 to X4 start at (4, 0) and, with x frozen, end at (4, 2).
			Set(m, keepY.Contains(m) ? "freezYpos" : "freezXpos", true);
		}

		Engine.Run(1.5f);
		foreach (MonoBehaviour m in keepY) Assert.Equal(new Vector3(2, 5, 0).ToString(), m.transform.position.ToString());
		foreach (MonoBehaviour m in keepX) Assert.Equal(new Vector3(4, 2, 0).ToString(), m.transform.position.ToString());
		NoErrors();
	}

	[Fact]
	public void FadersRunTheirAlphaOneWayOrBackAndForth()
	{
		FadeAnim fadeIn = Script<FadeAnim>("In");
		// With a rate of 0.1 per frame, one frame brings the fade-in to 0.1 and the fade-out to 1
		// - 0.1 = 0.9.
		fadeIn.FadingIn = true; fadeIn.alphaRate = 0.1f;
		FadeOut fadeOut = Script<FadeOut>("Out", 5);
		fadeOut.FadingOut = true; fadeOut.alphaRate = 0.1f;
		FadeInOut fadeInOut = Script<FadeInOut>("InOut", 10);
		fadeInOut.FadingIn = true; fadeInOut.alphaRate = 0.25f;
		FadeinOut blink = Script<FadeinOut>("Blink", 15);
		FadeInOutNew pulse = Script<FadeInOutNew>("Pulse", 20);
		pulse.alphaRate = 0.5f;

		Engine.Frame();
		Assert.Equal(0.1f, Alpha(fadeIn), 3);
		Assert.Equal(0.9f, Alpha(fadeOut), 3);
		Assert.Equal(0.5f, Alpha(pulse), 3);
		Engine.Frame(2);
		// Pulse reads 0.5 at both frame 1 and frame 3, so its alpha is not climbing steadily.
		Assert.Equal(0.5f, Alpha(pulse), 3);
		Engine.Frame(12);
		Assert.False(fadeIn.enabled);
		Assert.False(fadeOut.enabled);
		Assert.False(fadeInOut.enabled);
		// After 15 frames each one-way fader has disabled itself. Its alpha may overshoot the end
		// by up to one step, hence the ranges [1, 1.1] and [-0.1, 0].
		Assert.InRange(Alpha(fadeIn), 1f, 1.1f);
		Assert.InRange(Alpha(fadeOut), -0.1f, 0f);
		Engine.Frame(85);
		Assert.InRange(Alpha(blink), 0f, 0.02f);
		Engine.Frame(50);
		Assert.InRange(Alpha(blink), 0.45f, 0.55f);
		NoErrors();
	}

	[Fact]
	public void SpinnersTurnAndBlinkerComesAndGoes()
	{
		RotatLeft spin = Script<RotatLeft>("Spin");
		RotationItween swing = Script<RotationItween>("Swing", 5);
		BlinkEffect blink = Script<BlinkEffect>("Blink", 10);

		Engine.Run(0.5f);
		// Swing reads 90 at 0.5 s, 180 at 1 s and 90 again at 1.5 s, so it turns out and back.
		Assert.Equal(90f, swing.transform.rotation.eulerAngles.z, 0);
		Engine.Run(0.5f);
		Assert.Equal(90f, spin.transform.rotation.eulerAngles.z, 0);
		Assert.Equal(180f, swing.transform.rotation.eulerAngles.z, 0);
		Engine.Run(0.5f);
		Assert.False(blink.gameObject.activeSelf);
		Assert.Equal(90f, swing.transform.rotation.eulerAngles.z, 0);
		Engine.Run(1.5f);
		// Spin shows 90 degrees at 1 s and about 270 at 3 s, a steady 90 degrees per second.
		Assert.InRange(spin.transform.rotation.eulerAngles.z, 265f, 275f);
		Assert.False(blink.gameObject.activeSelf);
		Engine.Run(1.1f);
		// Blink stays hidden from 1.5 s to 3 s, shows at 4.1 s and is hidden again at 4.6 s.
		Assert.True(blink.gameObject.activeSelf);
		Engine.Run(0.5f);
		Assert.False(blink.gameObject.activeSelf);
		NoErrors();
	}
}
