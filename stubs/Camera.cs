// Stand-in for the Unity engine's camera: a 480 x 800 screen, its rays and matrices; it renders nothing.
using N = System.Numerics;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		/// <summary>
		/// The screen is fixed at 480 by 800 in this stub; Unity's camera uses the real screen
		/// size.
		/// </summary>
		public const float width = 480, height = 800;
		public bool orthographic;
		public float orthographicSize = 5;
		float fieldOfView = 60, nearClipPlane = 0.3f, farClipPlane = 1000;
		bool projectionSet;
		Matrix4x4 projection;

		public static Camera main
		{
			get
			{
				// Main is the first active, enabled camera in creation order here; Unity picks the
				// enabled camera tagged MainCamera.
				GameObject o = Engine.objects.Find(g => g.activeInHierarchy && g.camera != null && g.camera.enabled);
				return o == null ? null : o.camera;
			}
		}

		// Computed from the settings above until it is set.
		public Matrix4x4 projectionMatrix
		{
			get
			{
				if (projectionSet) return projection;
				float a = width / height, n = nearClipPlane, f = farClipPlane;
				if (orthographic) return new Matrix4x4(new N.Matrix4x4(1 / (orthographicSize * a), 0, 0, 0, 0, 1 / orthographicSize, 0, 0, 0, 0, -2 / (f - n), 0, 0, 0, -(f + n) / (f - n), 1));
				float s = 1 / (float)System.Math.Tan(fieldOfView * System.Math.PI / 360);
				return new Matrix4x4(new N.Matrix4x4(s / a, 0, 0, 0, 0, s, 0, 0, 0, 0, -(f + n) / (f - n), -1, 0, 0, -2 * f * n / (f - n), 0));
			}
			set { projection = value; projectionSet = true; }
		}

		// Camera space looks down -z.
		public Matrix4x4 worldToCameraMatrix
		{
			get
			{
				N.Matrix4x4.Invert(N.Matrix4x4.CreateFromQuaternion(new N.Quaternion(transform.rotation.x, transform.rotation.y, transform.rotation.z, transform.rotation.w)) * N.Matrix4x4.CreateTranslation(transform.position.n), out N.Matrix4x4 view);
				return new Matrix4x4(view * N.Matrix4x4.CreateScale(1, 1, -1));
			}
		}

		// The camera-space point at this screen point and clip depth (-1 near, 1 far).
		Vector3 Unproject(Vector3 screen, float depth) { return projectionMatrix.inverse.MultiplyPoint(new Vector3(screen.x / width * 2 - 1, screen.y / height * 2 - 1, depth)); }

		public Ray ScreenPointToRay(Vector3 position)
		{
			Matrix4x4 toWorld = worldToCameraMatrix.inverse;
			Vector3 near = toWorld.MultiplyPoint(Unproject(position, -1));
			return new Ray(near, toWorld.MultiplyPoint(Unproject(position, 1)) - near);
		}

		// z is the distance in front of the camera.
		public Vector3 ViewportToWorldPoint(Vector3 position)
		{
			Vector3 screen = new Vector3(position.x * width, position.y * height, 0), near = Unproject(screen, -1), far = Unproject(screen, 1);
			return worldToCameraMatrix.inverse.MultiplyPoint(near + (far - near) * ((position.z + near.z) / (near.z - far.z)));
		}

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 inCamera = worldToCameraMatrix.MultiplyPoint(position);
			Vector4 clip = projectionMatrix * new Vector4(inCamera.x, inCamera.y, inCamera.z, 1);
			return new Vector3((clip.x / clip.w + 1) * width / 2, (clip.y / clip.w + 1) * height / 2, -inCamera.z);
		}
	}
}
