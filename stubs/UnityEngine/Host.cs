// Stand-in for the Unity engine: the player loop and the host's part (frames, unloading a scene,
// pointer clicks and a printed screen), written for example/. It knows nothing about the games.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using TMPro;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace UnityEngine
{
    internal static class Engine
    {
        /// <summary>
        /// Every frame advances time by the same 0.02 seconds, whereas Unity's frame time varies
        /// from frame to frame.
        /// </summary>
        internal const float frameLength = 0.02f;
        internal static double time;
        internal static readonly List<GameObject> roots = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<Object> destroyQueue = new List<Object>();

        // One frame: Start where due, Update, coroutines, then the destroys of this frame.
        internal static void Frame()
        {
            time += frameLength;
            foreach (MonoBehaviour behaviour in behaviours.ToArray())
            {
                if (!behaviour.started && behaviour.isActiveAndEnabled)
                {
                    behaviour.started = true;
                    behaviour.Call("Start");
                }
            }
            foreach (MonoBehaviour behaviour in behaviours.ToArray())
            {
                if (behaviour.started && behaviour.isActiveAndEnabled) behaviour.Call("Update");
            }
            foreach (Coroutine coroutine in coroutines.ToArray())
            {
                if (!coroutine.done && time >= coroutine.resumeAt) coroutine.MoveNext();
            }
            coroutines.RemoveAll(coroutine => coroutine.done);
            // Only GameObjects in the queue are destroyed; a component passed to Object.Destroy is
            // dropped here, whereas Unity removes it from its object.
            foreach (GameObject gameObject in destroyQueue.OfType<GameObject>().ToArray()) DestroyNow(gameObject);
            destroyQueue.Clear();
        }

        internal static void DestroyNow(GameObject gameObject)
        {
            if (gameObject.destroyed) return;
            if (gameObject.activeInHierarchy) gameObject.HierarchyChanged(false);
            gameObject.transform.Detach();
            // No OnDestroy is called, while Unity calls it on each destroyed script whose object
            // had been active.
            MarkDestroyed(gameObject);
        }

        static void MarkDestroyed(GameObject gameObject)
        {
            gameObject.destroyed = true;
            roots.Remove(gameObject);
            foreach (Component component in gameObject.components)
            {
                component.destroyed = true;
                if (component is MonoBehaviour behaviour) behaviours.Remove(behaviour);
            }
            foreach (Transform child in gameObject.transform) MarkDestroyed(child.gameObject);
        }
    }
}

namespace UnityEngine.SceneManagement
{
    /// <summary>The host's part: what the Unity player and editor do around the scripts.</summary>
    public static class Host
    {
        public static void Frame() => Engine.Frame();

        public static void Advance(float seconds)
        {
            for (int i = (int)Math.Round(seconds / Engine.frameLength); i > 0; i--) Engine.Frame();
        }

        // Destroys every root, so the next scene starts clean.
        public static void Unload()
        {
            foreach (GameObject root in Engine.roots.ToArray()) Engine.DestroyNow(root);
            Engine.coroutines.Clear();
            Engine.destroyQueue.Clear();
        }

        // Pointer enter, down and up at the object's position, then its Button's onClick.
        public static bool Click(GameObject target)
        {
            // No raycast or hit test is made: any active object receives the events even if
            // another covers it, unlike Unity's EventSystem, which sends them only to the top
            // target under the pointer.
            if (!target.activeInHierarchy) return false;
            PointerEventData eventData = new PointerEventData { position = new Vector2(target.transform.position.x, target.transform.position.y) };
            foreach (IPointerEnterHandler handler in target.components.OfType<IPointerEnterHandler>().ToArray()) handler.OnPointerEnter(eventData);
            foreach (IPointerDownHandler handler in target.components.OfType<IPointerDownHandler>().ToArray()) handler.OnPointerDown(eventData);
            foreach (IPointerUpHandler handler in target.components.OfType<IPointerUpHandler>().ToArray()) handler.OnPointerUp(eventData);
            target.GetComponent<Button>()?.onClick.Invoke();
            return true;
        }

        // Every object under root active in the hierarchy that shows something, a line each.
        public static string Screen(GameObject root)
        {
            List<string> lines = new List<string>();
            foreach (Transform child in root.transform) Print(child, child.name, lines);
            return string.Join("\n", lines);
        }

        static void Print(Transform transform, string path, List<string> lines)
        {
            if (!transform.gameObject.activeSelf) return;
            StringBuilder shown = new StringBuilder();
            foreach (Component component in transform.gameObject.components)
            {
                switch (component)
                {
                    case TextMeshProUGUI text:
                        shown.Append(" \"" + text.text.Replace("\n", "\\n") + "\"");
                        if (text.rectTransform.anchoredPosition.y != 0) shown.Append(" y=" + Number(text.rectTransform.anchoredPosition.y));
                        break;
                    case Image image:
                        shown.Append(" image=" + NameOf(image.sprite));
                        if (image.color.a != 1) shown.Append(" alpha=" + Number(image.color.a));
                        break;
                    case RawImage rawImage:
                        shown.Append(" texture=" + NameOf(rawImage.texture));
                        break;
                    case Slider slider:
                        shown.Append(" slider=" + Number(slider.value) + "/" + Number(slider.maxValue));
                        break;
                    case Animator animator when animator.trigger != null:
                        shown.Append(" anim=" + animator.trigger);
                        break;
                }
            }
            Vector3 position = transform.position;
            if (position.x != 0 || position.y != 0) shown.Append(" pos=(" + Number(position.x) + "," + Number(position.y) + ")");
            if (transform.GetComponent<Button>() != null || transform.GetComponent<IPointerUpHandler>() != null) shown.Append(" [click]");
            if (shown.Length > 0) lines.Add(path + ":" + shown);
            foreach (Transform child in transform) Print(child, path + "/" + child.name, lines);
        }

        static string NameOf(Object asset) => asset == null ? "(없음)" : asset.name;

        static string Number(float value) => value.ToString("0.##", CultureInfo.InvariantCulture);
    }
}
