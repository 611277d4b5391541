// A stand-in of the Unity engine: the host's frame loop over the scene built in code.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	public static class Engine {
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static int frame;

		/// <summary>
		/// Runs one frame on active objects: Start before a behaviour's first Update, then Update,
		/// the coroutines due (a null wait is one frame, WaitForSeconds that much frame time), then
		/// LateUpdate.
		/// </summary>
		public static void Step(float deltaTime) {
			Time.deltaTime = deltaTime;
			frame++;
			foreach (MonoBehaviour behaviour in Active().Where(b => !b.started).ToList()) {
				behaviour.started = true;
				behaviour.Send("Start");
			}
			foreach (MonoBehaviour behaviour in Active().Where(b => b.started).ToList())
				if (behaviour.gameObject.activeSelf)
					behaviour.Send("Update");
			foreach (MonoBehaviour behaviour in Active().ToList())
				foreach (Routine routine in behaviour.routines.Where(r => r.frame < frame).ToList()) {
					routine.wait -= deltaTime;
					if (routine.wait > 0 || !behaviour.routines.Remove(routine))
						continue;
					behaviour.Resume(routine);
				}
			foreach (MonoBehaviour behaviour in Active().Where(b => b.started).ToList())
				if (behaviour.gameObject.activeSelf)
					behaviour.Send("LateUpdate");
		}

		/// <summary>Calls OnDrawGizmos as the editor does when it draws the scene.</summary>
		public static void DrawGizmos() {
			foreach (MonoBehaviour behaviour in Active().ToList())
				behaviour.Send("OnDrawGizmos");
		}

		/// <summary>Empties the scene.</summary>
		public static void Clear() {
			objects.Clear();
		}

		private static IEnumerable<MonoBehaviour> Active() {
			return objects.Where(o => o.activeSelf).SelectMany(o => o.components.OfType<MonoBehaviour>());
		}
	}
}
