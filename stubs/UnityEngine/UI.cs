// Stand-ins for Unity's UI, events and EventSystems (plain replacements, not Unity itself): state
// and the raycast that tells what UI lies under a screen point; no drawing.
using System;
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        List<UnityAction> listeners = new List<UnityAction>();
        public void AddListener(UnityAction call) { listeners.Add(call); }
        public void RemoveListener(UnityAction call) { listeners.Remove(call); }
        public void RemoveAllListeners() { listeners.Clear(); }

        /// <summary>Calls every listener; one that throws is logged and the rest still run.</summary>
        public void Invoke()
        {
            foreach (var call in listeners.ToArray())
                UnityStub.Engine.Guard(() => call());
        }

        internal UnityEvent Copy() => new UnityEvent { listeners = new List<UnityAction>(listeners) };
    }
}

namespace UnityEngine
{
    public class Graphic : Behaviour
    {
        public Color color { get; set; } = Color.white;
    }
}

namespace UnityEngine.UI
{
    public class Image : Graphic
    {
        public Sprite sprite { get; set; }
        public float alphaHitTestMinimumThreshold { get; set; }
    }

    public class Text : Graphic
    {
        public string text { get; set; } = "";
    }

    public class Button : Behaviour
    {
        public UnityEvent onClick { get; private set; } = new UnityEvent();

        internal override Component CloneComponent()
        {
            var b = (Button)base.CloneComponent();
            b.onClick = onClick.Copy();
            return b;
        }
    }

    public class Slider : Behaviour
    {
        float current;
        public float value { get => current; set => current = Math.Max(0, Math.Min(1, value)); }
    }

    /// <summary>Finds the active graphics under its canvas whose box (canvas origin at the screen
    /// centre) holds the point, while the canvas is enabled.</summary>
    public class GraphicRaycaster : Behaviour
    {
        internal static readonly List<GraphicRaycaster> all = new List<GraphicRaycaster>();
        internal override void EngineEnable() { all.Add(this); }
        internal override void EngineDisable() { all.Remove(this); }
        internal override void EngineDestroy() { all.Remove(this); }

        /// <summary>
        /// Unity's GraphicRaycaster skips graphics whose raycastTarget is off and can use
        /// Image.alphaHitTestMinimumThreshold. This stub tests only each enabled graphic's box, and
        /// it appends hits in child order without sorting them by depth.
        /// </summary>
        public void Raycast(PointerEventData eventData, List<RaycastResult> resultAppendList)
        {
            var canvas = GetComponent<Canvas>();
            if (canvas == null || !canvas.enabled || !gameObject.activeInHierarchy) return;
            Vector3 origin = transform.position;
            var point = new Vector2(eventData.position.x - Screen.width / 2f, eventData.position.y - Screen.height / 2f);
            foreach (var g in GetComponentsInChildren<Graphic>())
            {
                if (!g.enabled || !(g.transform is RectTransform rt)) continue;
                Vector3 centre = rt.position - origin;
                if (Math.Abs(point.x - centre.x) < rt.sizeDelta.x / 2 && Math.Abs(point.y - centre.y) < rt.sizeDelta.y / 2)
                    resultAppendList.Add(new RaycastResult { gameObject = g.gameObject });
            }
        }
    }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem : Behaviour
    {
        internal static readonly List<EventSystem> all = new List<EventSystem>();
        /// <summary>The last enabled one.</summary>
        public static EventSystem current => all.Count > 0 ? all[all.Count - 1] : null;
        internal override void EngineEnable() { all.Add(this); }
        internal override void EngineDisable() { all.Remove(this); }
        internal override void EngineDestroy() { all.Remove(this); }

        /// <summary>Every enabled GraphicRaycaster.</summary>
        public void RaycastAll(PointerEventData eventData, List<RaycastResult> raycastResults)
        {
            // Unity's RaycastAll sorts the gathered results. This stub leaves them in the order
            // the raycasters were enabled, then child order.
            raycastResults.Clear();
            foreach (var r in UI.GraphicRaycaster.all.ToArray())
                if (!r.destroyed && r.enabled) r.Raycast(eventData, raycastResults);
        }
    }

    public class PointerEventData
    {
        /// <summary>
        /// The EventSystem argument is ignored here, whereas Unity's PointerEventData keeps it.
        /// </summary>
        public PointerEventData(EventSystem eventSystem) { }
        public Vector2 position { get; set; }
        public Vector2 pressPosition { get; set; }
    }

    public struct RaycastResult
    {
        public GameObject gameObject;
    }

    public interface IPointerDownHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IPointerUpHandler { void OnPointerUp(PointerEventData eventData); }
}
