// A stand-in of the Unity engine: sound, waits, logging, gizmos and the component menu. It plays
// no sound and renders nothing: Play only marks the source as playing, and a gizmo is printed.
using System;

namespace UnityEngine {
	public class AudioSource : Component {
		public bool isPlaying { get; private set; }

		public void Play() {
			isPlaying = true;
		}
	}

	public class WaitForSeconds {
		internal readonly float seconds;

		public WaitForSeconds(float seconds) {
			this.seconds = seconds;
		}
	}

	public static class Debug {
		public static void Log(object message) {
			Console.WriteLine(message);
		}
	}

	public static class Gizmos {
		public static void DrawSphere(Vector3 center, float radius) {
			Console.WriteLine("sphere at " + center + " radius " + radius);
		}
	}

	public class AddComponentMenuAttribute : Attribute {
		public AddComponentMenuAttribute(string menuName) {
		}
	}
}
