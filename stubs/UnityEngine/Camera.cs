// Stand-in for UnityEngine.Camera: an orthographic camera mapping screen, viewport and world points through its transform.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        const float NearClip = 0.3f;
        float? mAspect;

        // Only orthographic projection is modelled.
        public bool orthographic { get; set; } = true;
        public float orthographicSize { get; set; } = 5f;
        public float aspect { get { return mAspect ?? (float)Screen.width / Screen.height; } set { mAspect = value; } }
        public RenderTexture targetTexture { get; set; }
        public void Render() { }

        public static Camera main
        {
            get
            {
                foreach (GameObject go in StandIn.Engine.SceneObjects())
                    if (go.activeInHierarchy && go.tag == "MainCamera")
                        foreach (Camera c in go.GetComponents<Camera>()) if (c.enabled) return c;
                return null;
            }
        }


        // Viewport (0..1, z = distance along forward) to world and back.
        public Vector3 ViewportToWorldPoint(Vector3 v)
        {
            // Uses orthographic maths even when orthographic is false, while Unity would use a
            // perspective projection then.
            float h = 2f * orthographicSize;
            var local = new Vector3((v.x - 0.5f) * h * aspect, (v.y - 0.5f) * h, v.z);
            return transform.position + transform.rotation * local;
        }
        public Vector3 WorldToViewportPoint(Vector3 p)
        {
            float h = 2f * orthographicSize;
            Vector3 local = Quaternion.Inverse(transform.rotation) * (p - transform.position);
            return new Vector3(local.x / (h * aspect) + 0.5f, local.y / h + 0.5f, local.z);
        }

        public Vector3 ScreenToViewportPoint(Vector3 s) { return new Vector3(s.x / Screen.width, s.y / Screen.height, s.z); }
        public Vector3 ViewportToScreenPoint(Vector3 v) { return new Vector3(v.x * Screen.width, v.y * Screen.height, v.z); }
        public Vector3 ScreenToWorldPoint(Vector3 s) { return ViewportToWorldPoint(ScreenToViewportPoint(s)); }
        public Vector3 WorldToScreenPoint(Vector3 p) { return ViewportToScreenPoint(WorldToViewportPoint(p)); }

        public Ray ScreenPointToRay(Vector3 s)
        {
            // The ray starts at a fixed depth of 0.3, unlike Unity, which uses the camera's
            // nearClipPlane.
            return new Ray(ScreenToWorldPoint(new Vector3(s.x, s.y, NearClip)), transform.forward);
        }
    }
}
