// Stand-in for UnityEngine.Camera/Canvas/CanvasGroup (the Unity engine is not available here): keep their settings; projections are computed, nothing is drawn.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Keeps camera settings and computes pixel size, aspect and world-to-viewport and screen
    /// projections from the transform and the screen or target texture; nothing is drawn.
    /// </summary>
    public class Camera : Behaviour
    {
        public float fieldOfView { get; set; } = 60f;
        public bool orthographic { get; set; }
        public float orthographicSize { get; set; } = 5f;
        public float nearClipPlane { get; set; } = 0.3f;
        public float farClipPlane { get; set; } = 1000f;
        public int cullingMask { get; set; } = -1;
        public float depth { get; set; }
        public Rect rect { get; set; } = new Rect(0f, 0f, 1f, 1f);
        public RenderTexture targetTexture { get; set; }

        public int pixelWidth => Mathf.RoundToInt((targetTexture != null ? targetTexture.width : Screen.width) * rect.width);
        public int pixelHeight => Mathf.RoundToInt((targetTexture != null ? targetTexture.height : Screen.height) * rect.height);

        private float? _aspect;

        public float aspect
        {
            get { return _aspect ?? (pixelHeight > 0 ? (float)pixelWidth / pixelHeight : 1f); }
            set { _aspect = value; }
        }

        // The first enabled camera tagged MainCamera, else the first enabled camera.
        public static Camera main
        {
            // When no enabled camera has the MainCamera tag, this stub returns the first enabled
            // camera, whereas Unity returns null.
            get
            {
                Camera any = null;
                foreach (var c in FindObjectsOfType<Camera>())
                {
                    if (!c.isActiveAndEnabled) continue;
                    if (c.CompareTag("MainCamera")) return c;
                    if (any == null) any = c;
                }
                return any;
            }
        }

        // Nothing is drawn; a target texture counts as created once rendered into.
        public void Render()
        {
            if (targetTexture != null && !targetTexture.IsCreated()) targetTexture.Create();
        }

        // x, y in 0..1 across the camera's view; z is the distance in front of the camera.
        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            var p = transform.InverseTransformPoint(position);
            float halfH, halfW;
            if (orthographic)
            {
                halfH = orthographicSize;
                halfW = halfH * aspect;
                return new Vector3(0.5f + 0.5f * p.x / halfW, 0.5f + 0.5f * p.y / halfH, p.z);
            }
            halfH = Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
            halfW = halfH * aspect;
            return new Vector3(0.5f + 0.5f * p.x / (p.z * halfW), 0.5f + 0.5f * p.y / (p.z * halfH), p.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            var v = WorldToViewportPoint(position);
            var fullW = targetTexture != null ? targetTexture.width : Screen.width;
            var fullH = targetTexture != null ? targetTexture.height : Screen.height;
            return new Vector3(rect.x * fullW + v.x * pixelWidth, rect.y * fullH + v.y * pixelHeight, v.z);
        }
    }

    public enum RenderMode { ScreenSpaceOverlay = 0, ScreenSpaceCamera = 1, WorldSpace = 2 }

    [RequireComponent(typeof(RectTransform))]
    public class Canvas : Behaviour
    {
        public RenderMode renderMode { get; set; }
        public Camera worldCamera { get; set; }
    }

    public class CanvasGroup : Behaviour
    {
        [SerializeField] private float m_Alpha = 1f;

        public float alpha
        {
            get { return m_Alpha; }
            set { m_Alpha = Mathf.Clamp01(value); }
        }

        public bool interactable { get; set; } = true;
        public bool blocksRaycasts { get; set; } = true;
        public bool ignoreParentGroups { get; set; }
    }
}
