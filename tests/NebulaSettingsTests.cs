/*
 * Exercises NebulaSettings through its public change methods and its non-public Start and
 * LateUpdate, which are reached by reflection. Each test gets a fresh instance: the constructor
 * wires six GameObjects into the layer fields, sets scaleFactor 10 and runs Start, so every test
 * begins from Start's values. Frame runs one LateUpdate and returns the camera's x afterwards, so
 * tests that move the camera check it frame by frame.
 */
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

public class NebulaSettingsTests {
	readonly NebulaSettings cam = new NebulaSettings { scaleFactor = 10 };
	readonly GameObject[] stars, nebula;

	// Fills the fields as the scene does and calls Start as the engine does.
	public NebulaSettingsTests() {
		stars = new[] { cam.stars1 = new GameObject(), cam.stars2 = new GameObject(), cam.stars3 = new GameObject() };
		nebula = new[] { cam.nebula1 = new GameObject(), cam.nebula2 = new GameObject(), cam.nebula3 = new GameObject() };
		Call("Start");
	}

	/// <summary>
	/// GetMethod searches only non-public instance methods, so a public or missing name makes it
	/// return null and the Invoke throw.
	/// </summary>
	void Call(string name) {
		typeof(NebulaSettings).GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(cam, null);
	}

	float Frame() {
		Call("LateUpdate");
		return cam.transform.position.x;
	}

	/// <summary>
	/// Each helper reads one field per layer in array order, so expected arrays list layers one to
	/// three.
	/// </summary>
	static float[] Sizes(GameObject[] layers) => layers.Select(l => l.particleSystem.startSize).ToArray();
	static float[] Lifetimes(GameObject[] layers) => layers.Select(l => l.particleSystem.startLifetime).ToArray();
	static float[] Speeds(GameObject[] layers) => layers.Select(l => l.particleSystem.startSpeed).ToArray();

	[Fact]
	public void StartSetsEveryLayer() {
		Assert.Equal(new float[] { 2, 1, 1 }, Sizes(stars));
		Assert.Equal(new float[] { 10, 15, 15 }, Lifetimes(stars));
		Assert.Equal(new float[] { 5, 5, 5 }, Speeds(stars));
		Assert.Equal(new float[] { 3, 2, 5 }, Sizes(nebula));
		Assert.Equal(new float[] { 16, 16, 25 }, Lifetimes(nebula));
		Assert.Equal(new float[] { 1, 1, 0.5f }, Speeds(nebula));
	}

	[Fact]
	public void StarsSizeScalesAndRounds() {
		cam.changeStarsSize("200");
		Assert.Equal(new float[] { 4, 2, 2 }, Sizes(stars));
		// This call scales Start's sizes, not the previous result: 40 over 100 of 2/1/1 is
		// 0.8/0.4/0.4, which round to 1/0/0.
		cam.changeStarsSize("40");
		Assert.Equal(new float[] { 1, 0, 0 }, Sizes(stars));
	}

	[Fact]
	public void StarsSpeedSetsLifetimeAndSpeed() {
		cam.changeStarsSpeed("300");
		Assert.Equal(new float[] { 5, 5, 5 }, Lifetimes(stars));
		Assert.Equal(new float[] { 15, 15, 15 }, Speeds(stars));
	}

	[Fact]
	public void NebulaSizeScales() {
		cam.changeNebulaSize("200");
		Assert.Equal(new float[] { 6, 4, 10 }, Sizes(nebula));
	}

	/// <summary>
	/// Each row gives density, speed, the first two layers' lifetime, the third's lifetime, the
	/// shared emission rate and the third layer's speed, which the first two layers get doubled.
	/// </summary>
	[Theory]
	[InlineData("200", "200", 2, 2, 10, 2)]
	[InlineData("50", "400", 2, 3, 3, 4)]
	[InlineData("100", "200", 3, 5, 6, 2)]
	[InlineData("200", "100", 6, 10, 3, 1)]
	public void NebulaSpeedTakesItsBranchFromSpeedAndDensity(string density, string speed, float lifetime, float lastLifetime, float rate, float lastSpeed) {
		cam.changeNebulaSize(density);
		cam.changeNebulaSpeed(speed);
		Assert.Equal(new[] { lifetime, lifetime, lastLifetime }, Lifetimes(nebula));
		Assert.All(nebula, l => Assert.Equal(rate, l.particleSystem.emissionRate));
		Assert.Equal(new[] { 2 * lastSpeed, 2 * lastSpeed, lastSpeed }, Speeds(nebula));
	}

	[Fact]
	public void OnlyTrueLetsTheCameraMove() {
		cam.SetCamOffset("1");
		Assert.Equal(0, Frame());
		cam.changeSwipe("true");
		Assert.Equal(0.5, Frame(), 4);
		cam.changeSwipe("True");
		// The x stays at 0.5 after "True", so only the exact lowercase text enables movement.
		Assert.Equal(0.5, Frame(), 4);
	}

	[Fact]
	public void CamOffsetSetsTheTargetAndUnparsableTextSetsZero() {
		cam.changeSwipe("true");
		cam.SetCamOffset("1");
		cam.SetCamOffset("left");
		Frame();
		Assert.Equal(-0.95, Frame(), 4);
	}

	[Fact]
	public void SimulatedSwipesStepOneOffsetAtATime() {
		cam.camSpeed = 1;
		// A comma-decimal culture reads the swipes' offsets the same.
		CultureInfo.CurrentCulture = new CultureInfo("de-DE");
		// With camSpeed 1, each tuple's x is expected after a single frame: a repeated LEFT or
		// RIGHT leaves x where it was, and lowercase "left" leaves x at 0.
		foreach(var (swipe, x) in new[] { ("LEFT", 5f), ("LEFT", 5f), ("RIGHT", 0f), ("RIGHT", -5f), ("RIGHT", -5f), ("LEFT", 0f), ("left", 0f) }) {
			cam.SetSimulateCamOffset(swipe);
			Assert.Equal(x, Frame());
		}
	}
}
