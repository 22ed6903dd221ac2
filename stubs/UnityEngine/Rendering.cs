// Stand-in for Unity's API (UnityEngine, UnityEngine.UI): the built-in components - Camera (a
// pinhole or orthographic projection over Screen), Renderer, Canvas, Animator, Animation,
// ParticleSystem, uGUI graphics - holding the state the code sets; nothing is drawn.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        float? m_Aspect;

        public float fieldOfView = 60f;
        public float nearClipPlane = 0.3f;
        public float farClipPlane = 1000f;
        public bool orthographic;
        public float orthographicSize = 5f;

        /// <summary>The first enabled camera tagged "MainCamera" on an active object.</summary>
        public static Camera main =>
            UnityHost.s_Live.Where(g => g.tag == "MainCamera" && g.activeInHierarchy)
                .Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);

        /// <summary>Screen.width / Screen.height unless set.</summary>
        public float aspect { get => m_Aspect ?? (float)Screen.width / Screen.height; set => m_Aspect = value; }

        // Half the view's height and width at distance 1 (perspective) or in world units (orthographic).
        Vector2 Half(float depth)
        {
            float h = orthographic ? orthographicSize : Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad) * depth;
            return new Vector2(h * aspect, h);
        }

        /// <summary>A screen point (pixels; z = distance in front of the camera) in world space.</summary>
        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            var half = Half(p.z);
            var local = new Vector3((p.x / Screen.width * 2f - 1f) * half.x, (p.y / Screen.height * 2f - 1f) * half.y, p.z);
            return transform.position + transform.rotation * local;
        }

        public Vector3 WorldToScreenPoint(Vector3 w)
        {
            var local = Quaternion.Inverse(transform.rotation) * (w - transform.position);
            var half = Half(local.z);
            if (half.x == 0f || half.y == 0f) return new Vector3(Screen.width * 0.5f, Screen.height * 0.5f, local.z);
            return new Vector3((local.x / half.x + 1f) * 0.5f * Screen.width, (local.y / half.y + 1f) * 0.5f * Screen.height, local.z);
        }

        public Ray ScreenPointToRay(Vector3 p)
        {
            var origin = ScreenToWorldPoint(new Vector3(p.x, p.y, nearClipPlane));
            var far = ScreenToWorldPoint(new Vector3(p.x, p.y, nearClipPlane + 1f));
            return new Ray(origin, far - origin);
        }
    }

    public class Renderer : Component
    {
        Material m_Material;
        public bool enabled { get; set; } = true;
        /// <summary>Missing art: a blank material until one is set.</summary>
        public Material material { get => m_Material ?? (m_Material = new Material { name = name }); set => m_Material = value; }
    }

    public class MeshRenderer : Renderer { }

    public static class RenderSettings
    {
        public static bool fog { get; set; }
        public static Color fogColor { get; set; }
    }

    public class Canvas : Behaviour
    {
        public float planeDistance = 100f;
    }

    /// <summary>No animation runs here: the calls are accepted and change nothing.</summary>
    public class Animator : Behaviour
    {
        public void Play(string stateName) { }
        public void Stop() { }
        public void Rebind() { }
        public void SetFloat(string name, float value) { }
    }

    public class Animation : Behaviour
    {
        /// <summary>Missing art: a blank clip of length 0.</summary>
        public AnimationClip clip = new AnimationClip();
        /// <summary>True when the clip has that name.</summary>
        public bool Play(string animation) => clip != null && clip.name == animation;
    }

    public class ParticleSystem : Component
    {
        public float duration { get; set; } = 5f;
        public float startRotation { get; set; }
    }

    public static class Gizmos
    {
        public static Color color { get; set; }
        public static void DrawWireCube(Vector3 center, Vector3 size) { }
    }
}

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color { get; set; } = Color.white;
    }

    public class RawImage : Graphic
    {
        public Texture texture { get; set; }
    }

    public class Image : Graphic { }
}
