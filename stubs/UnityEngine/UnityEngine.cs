// Stand-in for the Unity engine, which this machine lacks: only the members that NebulaSettings
// calls. It draws and simulates nothing; its arithmetic is real and a ParticleSystem holds the
// values set on it.
using System;

namespace UnityEngine {
	public struct Vector3 {
		public float x, y, z;

		public Vector3(float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 Lerp(Vector3 a, Vector3 b, float t) {
			t = Math.Clamp(t, 0f, 1f);
			return new Vector3(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t);
		}
	}

	public static class Mathf {
		public static float Round(float f) {
			return (float)Math.Round(f);
		}
	}

	public class Transform {
		public Vector3 position { get; set; }
	}

	public class MonoBehaviour {
		public Transform transform { get; } = new Transform();
	}

	public class ParticleSystem {
		public float startSize, startLifetime, startSpeed, emissionRate;

		// No particles are simulated, so there are none to drop.
		public void Clear() {
		}
	}

	public class GameObject {
		public ParticleSystem particleSystem { get; } = new ParticleSystem();
	}
}
