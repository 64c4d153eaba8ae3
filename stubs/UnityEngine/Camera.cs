// Stands in for the engine's Camera: its settings and real projection math between world, viewport and screen.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float fieldOfView { get; set; } = 60f;

        public bool orthographic { get; set; }

        public float orthographicSize { get; set; } = 5f;

        public float nearClipPlane { get; set; } = 0.3f;

        public float farClipPlane { get; set; } = 1000f;

        public float depth { get; set; }

        public RenderTexture targetTexture { get; set; }

        // The part of the screen or target the camera draws on, in 0..1 units.
        public Rect rect { get; set; } = new Rect(0f, 0f, 1f, 1f);

        public Rect pixelRect
        {
            get
            {
                float width = targetTexture != null ? targetTexture.width : Screen.width, height = targetTexture != null ? targetTexture.height : Screen.height;
                Rect viewport = rect;
                return new Rect(viewport.x * width, viewport.y * height, viewport.width * width, viewport.height * height);
            }
        }

        public int pixelWidth { get { return (int)pixelRect.width; } }

        public int pixelHeight { get { return (int)pixelRect.height; } }

        /// <summary>
        /// Read-only here and worked out from pixelRect each time, with 1 when the height is 0;
        /// Unity's Camera.aspect can also be set by a script.
        /// </summary>
        public float aspect
        {
            get
            {
                Rect pixels = pixelRect;
                return pixels.height > 0f ? pixels.width / pixels.height : 1f;
            }
        }

        // The first enabled camera tagged MainCamera on an active object.
        public static Camera main
        {
            get
            {
                foreach (Camera camera in allCameras)
                    if (camera.CompareTag("MainCamera"))
                        return camera;
                return null;
            }
        }

        /// <summary>
        /// Always null in this stub; Unity gives the camera that is rendering while a camera
        /// renders.
        /// </summary>
        public static Camera current { get { return null; } }

        public static Camera[] allCameras
        {
            get
            {
                List<Camera> cameras = new List<Camera>();
                foreach (Camera camera in FindObjectsOfType<Camera>())
                    if (camera.isActiveAndEnabled)
                        cameras.Add(camera);
                return cameras.ToArray();
            }
        }

        // Nothing is drawn.
        public void Render() { }

        // From world to camera space, looking down -z, ignoring the transform's scale.
        public Matrix4x4 worldToCameraMatrix
        {
            get { return Matrix4x4.Scale(new Vector3(1f, 1f, -1f)) * Matrix4x4.TRS(transform.position, transform.rotation, Vector3.one).inverse; }
        }

        /// <summary>
        /// Rebuilt from the settings on every read, with no setter; Unity lets a script assign
        /// projectionMatrix and worldToCameraMatrix until they are reset.
        /// </summary>
        public Matrix4x4 projectionMatrix
        {
            get
            {
                if (!orthographic)
                    return Matrix4x4.Perspective(fieldOfView, aspect, nearClipPlane, farClipPlane);
                float halfWidth = orthographicSize * aspect;
                return Matrix4x4.Ortho(-halfWidth, halfWidth, -orthographicSize, orthographicSize, nearClipPlane, farClipPlane);
            }
        }

        // x and y in 0..1 across the camera's view, z the distance in front of the camera.
        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            Vector3 cameraSpace = worldToCameraMatrix.MultiplyPoint3x4(position);
            Vector4 clip = projectionMatrix * new Vector4(cameraSpace.x, cameraSpace.y, cameraSpace.z, 1f);
            if (clip.w == 0f)
                return new Vector3(0.5f, 0.5f, -cameraSpace.z);
            return new Vector3((clip.x / clip.w + 1f) * 0.5f, (clip.y / clip.w + 1f) * 0.5f, -cameraSpace.z);
        }

        public Vector3 ViewportToWorldPoint(Vector3 position)
        {
            float deviceX = position.x * 2f - 1f, deviceY = position.y * 2f - 1f, halfHeight;
            halfHeight = orthographic ? orthographicSize : position.z * Mathf.Sin(fieldOfView * 0.5f * Mathf.Deg2Rad) / Mathf.Cos(fieldOfView * 0.5f * Mathf.Deg2Rad);
            Vector3 cameraSpace = new Vector3(deviceX * halfHeight * aspect, deviceY * halfHeight, -position.z);
            return worldToCameraMatrix.inverse.MultiplyPoint3x4(cameraSpace);
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 viewport = WorldToViewportPoint(position);
            return ViewportToScreenPoint(viewport);
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            return ViewportToWorldPoint(ScreenToViewportPoint(position));
        }

        public Vector3 ViewportToScreenPoint(Vector3 position)
        {
            Rect pixels = pixelRect;
            return new Vector3(pixels.x + position.x * pixels.width, pixels.y + position.y * pixels.height, position.z);
        }

        public Vector3 ScreenToViewportPoint(Vector3 position)
        {
            Rect pixels = pixelRect;
            return new Vector3((position.x - pixels.x) / pixels.width, (position.y - pixels.y) / pixels.height, position.z);
        }

        // From the near plane, through the point.
        public Ray ViewportPointToRay(Vector3 position)
        {
            Vector3 origin = ViewportToWorldPoint(new Vector3(position.x, position.y, nearClipPlane));
            if (orthographic)
                return new Ray(origin, transform.forward);
            return new Ray(origin, ViewportToWorldPoint(new Vector3(position.x, position.y, nearClipPlane + 1f)) - origin);
        }

        public Ray ScreenPointToRay(Vector3 position)
        {
            return ViewportPointToRay(ScreenToViewportPoint(position));
        }
    }
}
