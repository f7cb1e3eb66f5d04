// Stand-in for the Unity engine (UnityEngine, UnityEngine.UI, UnityEngine.Events): sphere physics, the animator's
// parameters, audio sources that play nothing, camera, canvas, renderer and the UI components. Nothing is drawn.
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;

namespace UnityEngine
{
    // A collider is a sphere of the given radius around its object.
    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
        public float radius = 0.5f;
    }

    public class BoxCollider : Collider { }

    public enum RigidbodyConstraints { None = 0, FreezePosition = 14 }

    public class Rigidbody : Component
    {
        public RigidbodyConstraints constraints;
    }

    public struct RaycastHit { }
    public struct Ray { }

    // Every object is on layer 0 ("Default"); a mask of -1 takes every layer.
    public static class LayerMask
    {
        public static int NameToLayer(string layerName) => layerName == "Default" ? 0 : -1;
    }

    public static class Physics
    {
        public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask = -1) =>
            (layerMask & 1) == 0 ? new Collider[0] : Engine.Overlap(position, radius);
    }

    // The current state is "die" for good once it is triggered, else the latest trigger for 1 s, else the latest bool set
    // true that is still true, else "idle".
    public class Animator : Behaviour
    {
        [System.NonSerialized] readonly List<string> bools = new List<string>();
        [System.NonSerialized] string trigger;
        [System.NonSerialized] float triggerTime;

        public void SetBool(string name, bool value)
        {
            if (!value) bools.Remove(name);
            else if (!bools.Contains(name)) bools.Add(name);
        }

        public void SetTrigger(string name)
        {
            trigger = name;
            triggerTime = Engine.time;
        }

        internal string State => trigger != null && (trigger == "die" || Engine.time - triggerTime < 1) ? trigger : bools.LastOrDefault() ?? "idle";

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => new AnimatorStateInfo { state = State };
    }

    public struct AnimatorStateInfo
    {
        internal string state;
        public bool IsName(string name) => state == name;
    }

    public class AudioSource : Behaviour
    {
        public bool isPlaying { get; private set; }
        public float pitch = 1;
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
    }

    // Camera.main is the camera on the object tagged MainCamera.
    public class Camera : Behaviour
    {
        public static Camera main => GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>();
    }

    public class Canvas : Behaviour
    {
        public int sortingOrder;
    }

    public class Material : Object
    {
        public Color color = Color.white;
    }

    public class SkinnedMeshRenderer : Component
    {
        [System.NonSerialized] Material[] ownMaterials;
        public Material[] materials => ownMaterials ??= new[] { new Material() };
    }

    // A named placeholder for missing art.
    public class Sprite : Object
    {
        public Sprite(string name) { this.name = name; }
    }
}

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public RectTransform rectTransform => (RectTransform)transform;
    }

    public class Image : Graphic
    {
        public Sprite sprite;
        public float fillAmount = 1;
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    public class Button : Behaviour
    {
        public UnityEvent onClick = new UnityEvent();
        public Image image => GetComponent<Image>();
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        readonly List<UnityAction> listeners = new List<UnityAction>();
        public void AddListener(UnityAction call) => listeners.Add(call);
        public void Invoke()
        {
            foreach (var call in listeners.ToArray()) call();
        }
    }
}

// Namespaces that the scripts only name in a using directive.
namespace UnityEngine.AI { internal class Namespace { } }
namespace UnityEngine.UI.Extensions { internal class Namespace { } }
