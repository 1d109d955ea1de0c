/*
 * Drives a starfield backdrop made of three star emitters, three nebula emitters and the camera
 * this component sits on. String handlers receive percentages or flags from outside, clear the
 * emitters and rescale their size, speed, lifetime and emission from those values, while Start
 * sets the defaults. changeNebulaSpeed picks its branch from the density that changeNebulaSize
 * stores, so the order of those two calls matters. Swipe handlers step a 0–1 offset between three
 * slots, and LateUpdate eases the camera's x toward that slot each frame.
 */
using System.Globalization;
using UnityEngine;

public class NebulaSettings : MonoBehaviour {
	//Other GameObjects
	public GameObject stars1;
	public GameObject stars2;
	public GameObject stars3;

	public GameObject nebula1;
	public GameObject nebula2;
	public GameObject nebula3;

	/// <summary>
	/// Set only by changeNebulaSize and 0 until then, so changeNebulaSpeed treats the nebula as
	/// thin before that call.
	/// </summary>
	private float nebulaDensity;

	//Editable parameters
	//Distance scaling factor
	public float scaleFactor;
	
	//Camera movement speed
	public float camSpeed;
	
	//Internal managed variables
	private Vector3 newPosition;

	/// <summary>
	/// Swipes keep this at 0, 0.5 or 1, and 0.5 centers the camera.
	/// </summary>
	private float camOffsetFactor = 0.5f;


	//Emitter functions
	public void changeStarsSize(string size){
		// Input is a percentage: "150" gives 1.5, so the sizes become 3, 2 and 2, because
		// Mathf.Round sends halves to the even integer.
		float val = float.Parse(size) / 100;

		// Clear drops the existing particles so the new values show at once.
		stars1.particleSystem.Clear();
		stars2.particleSystem.Clear();
		stars3.particleSystem.Clear();

		stars1.particleSystem.startSize = (int)Mathf.Round(2 * val);
		stars2.particleSystem.startSize = (int)Mathf.Round(1 * val);
		stars3.particleSystem.startSize = (int)Mathf.Round(1 * val);

	}

	//Camera directional movement
	public void changeSwipe(string swipe){
		// Any text other than exactly "true" stops the camera easing.
		if(swipe == "true"){
			camSpeed = 0.1f;
		} else {
			camSpeed = 0f;
		}
	}

	public void changeNebulaSize(string size){
		nebulaDensity = float.Parse(size) / 100;

		nebula1.particleSystem.Clear();
		nebula2.particleSystem.Clear();
		nebula3.particleSystem.Clear();

		nebula1.particleSystem.startSize = (int)Mathf.Round(3 * nebulaDensity);
		nebula2.particleSystem.startSize = (int)Mathf.Round(2 * nebulaDensity);
		nebula3.particleSystem.startSize = (int)Mathf.Round(5 * nebulaDensity);
	}

	public void changeStarsSpeed(string speed){
		float val = float.Parse(speed) / 100;

		stars1.particleSystem.Clear();
		stars2.particleSystem.Clear();
		stars3.particleSystem.Clear();

		// Lifetime shrinks as speed grows, so particles cover about the same distance: "100" gives
		// lifetime 15 and speed 5, and "300" gives lifetime 5 and speed 15.
		stars1.particleSystem.startLifetime = (int)Mathf.Round(15 / val);
		stars2.particleSystem.startLifetime = (int)Mathf.Round(15 / val); 
		stars3.particleSystem.startLifetime = (int)Mathf.Round(15 / val);

		stars1.particleSystem.startSpeed = (int)Mathf.Round(5 * val);
		stars2.particleSystem.startSpeed = (int)Mathf.Round(5 * val); 
		stars3.particleSystem.startSpeed = (int)Mathf.Round(5 * val);
	}
	
	public void changeNebulaSpeed(string speed){
		float val = float.Parse(speed) / 100;

		nebula1.particleSystem.Clear();
		nebula2.particleSystem.Clear();
		nebula3.particleSystem.Clear();

		// A density of exactly 1, or a speed of 1 or less, falls through to the last branch. For
		// example, "200" with density 1.5 gives lifetime 2, emission 10 and start speeds 4, 4 and
		// 2.
		if(val > 1 && nebulaDensity > 1){
			nebula1.particleSystem.startLifetime = (int)Mathf.Round(4 / val);
			nebula2.particleSystem.startLifetime = (int)Mathf.Round(4 / val);
			nebula3.particleSystem.startLifetime = (int)Mathf.Round(4 / val);

			nebula1.particleSystem.emissionRate = ((int)Mathf.Round(5 * val));
			nebula2.particleSystem.emissionRate = ((int)Mathf.Round(5 * val));
			nebula3.particleSystem.emissionRate = ((int)Mathf.Round(5 * val));
		} else if(val > 1 && nebulaDensity < 1){
			nebula1.particleSystem.startLifetime = (int)Mathf.Round(8 / val);
			nebula2.particleSystem.startLifetime = (int)Mathf.Round(8 / val);
			nebula3.particleSystem.startLifetime = (int)Mathf.Round(13 / val);

			nebula1.particleSystem.emissionRate = 3;
			nebula2.particleSystem.emissionRate = 3;
			nebula3.particleSystem.emissionRate = 3;
		} else {
			nebula1.particleSystem.startLifetime = (int)Mathf.Round(6 / val);
			nebula2.particleSystem.startLifetime = (int)Mathf.Round(6 / val);
			nebula3.particleSystem.startLifetime = (int)Mathf.Round(10 / val);

			nebula1.particleSystem.emissionRate = ((int)Mathf.Round(3 * val));
			nebula2.particleSystem.emissionRate = ((int)Mathf.Round(3 * val));
			nebula3.particleSystem.emissionRate = ((int)Mathf.Round(3 * val));
		}
	
		nebula1.particleSystem.startSpeed = (int)Mathf.Round(2 * val);
		nebula2.particleSystem.startSpeed = (int)Mathf.Round(2 * val); 
		nebula3.particleSystem.startSpeed = (int)Mathf.Round(1 * val);
	}

	void Start () {	
		stars1.particleSystem.Clear();
		stars2.particleSystem.Clear();
		stars3.particleSystem.Clear();

		nebula1.particleSystem.Clear();
		nebula2.particleSystem.Clear();
		nebula3.particleSystem.Clear();

		stars1.particleSystem.startSize = 2;
		stars2.particleSystem.startSize = 1;
		stars3.particleSystem.startSize = 1;

		stars1.particleSystem.startLifetime = 10;
		stars2.particleSystem.startLifetime = 15; 
		stars3.particleSystem.startLifetime = 15;

		stars1.particleSystem.startSpeed = 5;
		stars2.particleSystem.startSpeed = 5; 
		stars3.particleSystem.startSpeed = 5;

		// Emission rates are not set here, so they keep their editor values until
		// changeNebulaSpeed runs.
		nebula1.particleSystem.startLifetime = 16;
		nebula2.particleSystem.startLifetime = 16;
		nebula3.particleSystem.startLifetime = 25;
	
		nebula1.particleSystem.startSpeed = 1;
		nebula2.particleSystem.startSpeed = 1; 
		nebula3.particleSystem.startSpeed = 0.5f;

		nebula1.particleSystem.startSize = 3;
		nebula2.particleSystem.startSize = 2;
		nebula3.particleSystem.startSize = 5;
	}

	public void SetCamOffset (string offset) {
		// Read with a dot in every culture, as the swipes send it.
		// Unparsable text leaves the offset at 0, the left end.
		float.TryParse(offset, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out camOffsetFactor);
	}

	public void SetSimulateCamOffset (string swipe) {
		if(swipe == "RIGHT") {	
			// The bands around 0.5 absorb float error. The two checks run in order, but the value
			// set by the first never meets the second, so each swipe moves one slot. RIGHT at 0
			// and LEFT at 1 change nothing.
			if(camOffsetFactor > 0.49f && camOffsetFactor < 0.51f) {
				SetCamOffset("0.0");
			}
			if(camOffsetFactor >= 0.51f && camOffsetFactor <= 1.0f) {
				SetCamOffset("0.5");
			}
		}
		else if(swipe == "LEFT") {
			if(camOffsetFactor > 0.49f && camOffsetFactor < 0.51f) {
				SetCamOffset("1.0");
			}
			if(camOffsetFactor >= 0.0f && camOffsetFactor <= 0.49f) {
				SetCamOffset("0.5");
			}
		}
	}

	void LateUpdate () {	
		// An offset of 0 targets -scaleFactor/2 on x and an offset of 1 targets +scaleFactor/2,
		// while y and z stay put.
		newPosition = new Vector3((camOffsetFactor - 0.5f) * scaleFactor, transform.position.y, transform.position.z);
		// With camSpeed at 0.1 the camera closes a tenth of the remaining gap each frame, and at 0
		// it stays where it is.
		transform.position = Vector3.Lerp(transform.position, newPosition, camSpeed);
	}
}
