// Stand-in for the Unity engine (UnityEngine): the built-in components that the game's scripts use (audio,
// rendering, animation, physics, canvas), with plain state and no rendering or simulation behind them.
using System.Linq;

namespace UnityEngine
{
	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		public bool mute;
		public bool isPlaying;
		/// <summary>The clip that PlayOneShot last played.</summary>
		public AudioClip lastOneShot;

		public void Play() { isPlaying = true; }
		public void PlayOneShot(AudioClip clip) { lastOneShot = clip; }
	}

	public class Texture : Object { }

	public class Material : Object
	{
		public Texture mainTexture;
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material[] materials;
	}

	public class LineRenderer : Renderer
	{
		public Vector3[] positions = new Vector3[0];
		public float startWidth, endWidth;

		public void SetVertexCount(int count) { System.Array.Resize(ref positions, count); }
		public void SetWidth(float start, float end) { startWidth = start; endWidth = end; }
		public void SetPosition(int index, Vector3 position) { positions[index] = position; }
	}

	public struct AnimatorStateInfo
	{
		internal string name;
		public bool IsName(string name) { return this.name == name; }
	}

	/// <summary>Holds the current state: Play makes it current, SetTrigger moves to the state of the trigger's name.</summary>
	public class Animator : Behaviour
	{
		string state = "";

		public void Play(string stateName) { state = stateName; }
		public void SetTrigger(string name) { state = name; }
		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) { return new AnimatorStateInfo { name = state }; }
	}

	public class Rigidbody : Component
	{
		public bool isKinematic;
	}

	public class Collider : Component
	{
		public bool enabled = true;
	}

	public class BoxCollider : Collider { }

	public class Collision { }

	public struct RaycastHit
	{
		public Collider collider;
		public Vector3 point;
	}

	public static class Physics
	{
		/// <summary>The nearest enabled collider, each a unit box around its object, that the ray enters within maxDistance.</summary>
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
		{
			hitInfo = default(RaycastHit);
			float length = (float)System.Math.Sqrt(direction.x * direction.x + direction.y * direction.y + direction.z * direction.z);
			if (length == 0) return false;
			float[] d = { direction.x / length, direction.y / length, direction.z / length };
			float nearest = maxDistance;
			foreach (var collider in Object.FindObjectsOfType<Collider>().Where(c => c.enabled))
			{
				Vector3 centre = collider.transform.position;
				float[] o = { origin.x - centre.x, origin.y - centre.y, origin.z - centre.z };
				float enter = float.NegativeInfinity, exit = float.PositiveInfinity;
				for (int axis = 0; axis < 3; axis++)
				{
					if (d[axis] == 0)
					{
						if (System.Math.Abs(o[axis]) > 0.5f) exit = float.NegativeInfinity;
						continue;
					}
					float t1 = (-0.5f - o[axis]) / d[axis], t2 = (0.5f - o[axis]) / d[axis];
					enter = System.Math.Max(enter, System.Math.Min(t1, t2));
					exit = System.Math.Min(exit, System.Math.Max(t1, t2));
				}
				// A ray that starts inside the box (enter <= 0) does not hit it.
				if (enter > 0 && enter <= exit && enter <= nearest)
				{
					nearest = enter;
					hitInfo = new RaycastHit { collider = collider, point = origin + new Vector3(d[0], d[1], d[2]) * enter };
				}
			}
			return hitInfo.collider != null;
		}
	}

	public enum RenderMode { ScreenSpaceOverlay, ScreenSpaceCamera }

	public class Canvas : Behaviour
	{
		public RenderMode renderMode;
	}
}
