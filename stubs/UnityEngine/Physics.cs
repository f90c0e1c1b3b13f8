// Stand-in for the Unity engine: vectors, bodies and a raycast against spheres; nothing moves unless the code moves it.
using System;

namespace UnityEngine {
	public struct Vector3 {
		public static readonly Vector3 zero = new Vector3();
		public float x, y, z;

		public Vector3(float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 operator *(Vector3 v, float f) => new Vector3(v.x * f, v.y * f, v.z * f);
		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => a + b * -1;
		public static bool operator ==(Vector3 a, Vector3 b) => a.x == b.x && a.y == b.y && a.z == b.z;
		public static bool operator !=(Vector3 a, Vector3 b) => !(a == b);
		public override bool Equals(object o) => o is Vector3 v && v == this;
		public override int GetHashCode() => (x, y, z).GetHashCode();
		internal static float Dot(Vector3 a, Vector3 b) => a.x * b.x + a.y * b.y + a.z * b.z;
	}

	public struct Ray {
		public Vector3 origin, direction;

		public Ray(Vector3 origin, Vector3 direction) {
			this.origin = origin;
			this.direction = direction * (1 / (float)Math.Sqrt(Vector3.Dot(direction, direction)));
		}

		public Vector3 GetPoint(float distance) => origin + direction * distance;
	}

	public struct RaycastHit {
		public Collider collider;
		public Vector3 point;
		public Rigidbody rigidbody => (Rigidbody)collider.GetComponent(typeof(Rigidbody));
	}

	public static class Physics {
		public static bool Raycast(Ray ray, out RaycastHit hit, float distance) {
			hit = new RaycastHit();
			foreach (GameObject go in GameObject.scene) {
				Collider collider = (Collider)go.GetComponent(typeof(Collider));
				Vector3 toCentre = go.transform.position - ray.origin;
				float along = Vector3.Dot(toCentre, ray.direction);
				// Every object counts as a sphere of radius 0.5 at its position in this stub,
				// unlike Unity, which uses the collider's real shape; a missed sphere gives NaN,
				// which fails the range test.
				float enter = along - (float)Math.Sqrt(0.25f - Vector3.Dot(toCentre, toCentre) + along * along);
				if (collider && enter >= 0 && enter <= distance) {
					distance = enter;
					hit.collider = collider;
					hit.point = ray.GetPoint(enter);
				}
			}
			return hit.collider != null;
		}
	}

	public class Transform {
		public Vector3 position;

		/// <summary>
		/// Returns the direction unchanged here, unlike Unity, which applies the transform's
		/// rotation.
		/// </summary>
		public Vector3 TransformDirection(Vector3 direction) => direction;

		public void Translate(Vector3 translation) {
			position += translation;
		}
	}

	public class Camera : Component {
		public static Camera main {
			get {
				// Picks the first object with a Camera, unlike Unity, which looks for the
				// MainCamera tag.
				foreach (GameObject go in GameObject.scene)
					if (go.GetComponent(typeof(Camera))) return (Camera)go.GetComponent(typeof(Camera));
				return null;
			}
		}

		public int pixelWidth => Screen.width;
		public int pixelHeight => Screen.height;

		public Ray ScreenPointToRay(Vector3 point) {
			float half = pixelHeight / 2f;
			return new Ray(transform.position, new Vector3((point.x - pixelWidth / 2f) / half, (point.y - half) / half, 1));
		}
	}

	public class Collider : Component { }

	public enum CollisionFlags { Below = 4 }

	public class CharacterController : Collider {
		public CollisionFlags Move(Vector3 motion) {
			Vector3 position = transform.position + motion;
			CollisionFlags flags = 0;
			if (position.y <= 1) {
				position.y = 1;
				flags = CollisionFlags.Below;
			}
			transform.position = position;
			return flags;
		}
	}

	public class Rigidbody : Component {
		public bool isKinematic;
		public float drag, angularDrag = 0.05f;
	}

	public class SpringJoint : Component {
		public Vector3 anchor;
		public float spring, damper, maxDistance;
		public Rigidbody connectedBody;
	}

	public struct Color {
		public float r, g, b;
	}

	public class Material {
		public Color color = new Color { r = 1, g = 1, b = 1 };
	}

	public class Renderer : Component {
		public Material material = new Material();
	}

	public class AudioSource : Component {
		public void Play() {
			Console.WriteLine("sound " + gameObject.name);
		}
	}
}
