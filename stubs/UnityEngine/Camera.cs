// Part of the stand-in for the Unity engine: Camera and CameraClearFlags (no rendering; the projections are computed from the transform).
using System.Collections.Generic;

namespace UnityEngine
{
	public enum CameraClearFlags { Skybox = 1, Color = 2, SolidColor = 2, Depth = 3, Nothing = 4 }

	// The camera looks along its transform's +z with +y up. Screen points are in pixels from the lower left
	// of the camera's pixel rect, with z the distance in front of the camera, as in Unity.
	public class Camera : Behaviour
	{
		static readonly List<Camera> s_cameras = new List<Camera>();

		bool m_projectionSet;
		Matrix4x4 m_projection;

		public Camera() { lock (s_cameras) s_cameras.Add(this); }

		public bool orthographic { get; set; }
		public float orthographicSize { get; set; } = 5f;
		public float fieldOfView { get; set; } = 60f;
		public float nearClipPlane { get; set; } = 0.3f;
		public float farClipPlane { get; set; } = 1000f;
		// Old names of the clip planes.
		public float near { get { return nearClipPlane; } set { nearClipPlane = value; } }
		public float far { get { return farClipPlane; } set { farClipPlane = value; } }
		public float depth { get; set; }
		public CameraClearFlags clearFlags { get; set; } = CameraClearFlags.Skybox;
		public Color backgroundColor { get; set; } = new Color(0.19215687f, 0.3019608f, 0.4745098f, 0.019607844f);
		public Rect rect { get; set; } = new Rect(0f, 0f, 1f, 1f);
		public RenderTexture targetTexture { get; set; }

		public Rect pixelRect
		{
			get
			{
				Rect r = rect;
				float w = Screen.width, h = Screen.height;
				return new Rect(r.x * w, r.y * h, r.width * w, r.height * h);
			}
			set
			{
				float w = Screen.width, h = Screen.height;
				rect = new Rect(value.x / w, value.y / h, value.width / w, value.height / h);
			}
		}
		public float aspect
		{
			get { Rect p = pixelRect; return p.height == 0f ? 1f : p.width / p.height; }
			set { }
		}

		public Matrix4x4 projectionMatrix
		{
			get
			{
				if (m_projectionSet) return m_projection;
				if (orthographic)
				{
					float h = orthographicSize, w = h * aspect;
					return Matrix4x4.Ortho(-w, w, -h, h, nearClipPlane, farClipPlane);
				}
				return Matrix4x4.Perspective(fieldOfView, aspect, nearClipPlane, farClipPlane);
			}
			set { m_projection = value; m_projectionSet = true; }
		}
		// World to camera space: OpenGL convention, the camera looks down -z.
		public Matrix4x4 worldToCameraMatrix
		{
			get
			{
				var flip = Matrix4x4.Scale(new Vector3(1f, 1f, -1f));
				return flip * Matrix4x4.TRS(Position, Rotation, Vector3.one).inverse;
			}
		}

		// The first enabled camera tagged "MainCamera" on an active object.
		public static Camera main
		{
			get
			{
				foreach (var go in GameObject.FindGameObjectsWithTag("MainCamera"))
				{
					foreach (var c in go.GetComponents<Camera>())
						if (c != null && c.enabled) return c;
				}
				return null;
			}
		}
		public static Camera current { get { return null; } }
		public static Camera[] allCameras
		{
			get
			{
				var list = new List<Camera>();
				lock (s_cameras)
				{
					s_cameras.RemoveAll(c => c == null);
					foreach (var c in s_cameras)
						if (c.enabled && c.gameObject != null && c.gameObject.activeInHierarchy) list.Add(c);
				}
				return list.ToArray();
			}
		}

		Vector3 Position { get { return transform != null ? transform.position : Vector3.zero; } }
		Quaternion Rotation { get { return transform != null ? transform.rotation : Quaternion.identity; } }

		// Camera-local position (x right, y up, z forward) to viewport (0..1) with z kept as the distance.
		Vector3 LocalToViewport(Vector3 local)
		{
			float halfH, halfW;
			if (orthographic)
			{
				halfH = orthographicSize;
				halfW = halfH * aspect;
				return new Vector3(local.x / halfW * 0.5f + 0.5f, local.y / halfH * 0.5f + 0.5f, local.z);
			}
			float t = Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
			halfH = local.z * t;
			halfW = halfH * aspect;
			if (local.z == 0f) return new Vector3(0.5f, 0.5f, 0f);
			return new Vector3(local.x / halfW * 0.5f + 0.5f, local.y / halfH * 0.5f + 0.5f, local.z);
		}
		Vector3 ViewportToLocal(Vector3 vp)
		{
			float halfH, halfW;
			if (orthographic)
			{
				halfH = orthographicSize;
			}
			else
			{
				halfH = vp.z * Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
			}
			halfW = halfH * aspect;
			return new Vector3((vp.x - 0.5f) * 2f * halfW, (vp.y - 0.5f) * 2f * halfH, vp.z);
		}

		public Vector3 WorldToViewportPoint(Vector3 position)
		{
			Vector3 local = Quaternion.Inverse(Rotation) * (position - Position);
			return LocalToViewport(local);
		}
		public Vector3 ViewportToWorldPoint(Vector3 position)
		{
			return Position + Rotation * ViewportToLocal(position);
		}
		public Vector3 ViewportToScreenPoint(Vector3 position)
		{
			Rect p = pixelRect;
			return new Vector3(p.x + position.x * p.width, p.y + position.y * p.height, position.z);
		}
		public Vector3 ScreenToViewportPoint(Vector3 position)
		{
			Rect p = pixelRect;
			return new Vector3(p.width == 0f ? 0f : (position.x - p.x) / p.width, p.height == 0f ? 0f : (position.y - p.y) / p.height, position.z);
		}
		public Vector3 WorldToScreenPoint(Vector3 position) { return ViewportToScreenPoint(WorldToViewportPoint(position)); }
		public Vector3 ScreenToWorldPoint(Vector3 position) { return ViewportToWorldPoint(ScreenToViewportPoint(position)); }

		// A ray from the near plane through the point: along forward for an orthographic camera, out from the eye otherwise.
		public Ray ViewportPointToRay(Vector3 position)
		{
			Vector3 origin = ViewportToWorldPoint(new Vector3(position.x, position.y, nearClipPlane));
			Vector3 dir = orthographic ? Rotation * Vector3.forward : origin - Position;
			return new Ray(origin, dir);
		}
		public Ray ScreenPointToRay(Vector3 position) { return ViewportPointToRay(ScreenToViewportPoint(position)); }
	}

	// A render target; nothing is drawn into it.
	public class RenderTexture : Texture
	{
		RenderTexture() { }
		public RenderTexture(int width, int height, int depth) { m_width = width; m_height = height; this.depth = depth; }
		public int depth { get; set; }
		public static RenderTexture active { get; set; }
		public bool Create() { return true; }
		public void Release() { }
		public bool IsCreated() { return true; }
	}
}
