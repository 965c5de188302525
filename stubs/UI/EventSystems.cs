// Stand-in for Unity's UnityEngine.EventSystems: event data, the drag and drop handler interfaces,
// and the EventSystem, whose host-side DragAndDrop sends them as Unity's input module does.
using System;
using System.Collections.Generic;

namespace UnityEngine.EventSystems
{
    public abstract class UIBehaviour : MonoBehaviour
    {
    }

    public interface IEventSystemHandler { }
    public interface IBeginDragHandler : IEventSystemHandler { void OnBeginDrag(PointerEventData eventData); }
    public interface IDragHandler : IEventSystemHandler { void OnDrag(PointerEventData eventData); }
    public interface IEndDragHandler : IEventSystemHandler { void OnEndDrag(PointerEventData eventData); }
    public interface IDropHandler : IEventSystemHandler { void OnDrop(PointerEventData eventData); }

    public class BaseEventData
    {
        public BaseEventData(EventSystem eventSystem) { }
    }

    public class PointerEventData : BaseEventData
    {
        public PointerEventData(EventSystem eventSystem) : base(eventSystem) { }
        public GameObject pointerDrag { get; set; }
        public Vector2 position { get; set; }
        public Vector2 delta { get; set; }
    }

    public class EventSystem : UIBehaviour
    {
        static EventSystem active;
        public static EventSystem current { get => active; set => active = value; }
        void OnEnable() { if (active == null) active = this; }
        void OnDisable() { if (active == this) active = null; }

        // The host's side.
        /// <summary>The player presses on `item`, drags the pointer to `position` and releases it
        /// over `target` (null: over nothing). As Unity's input module: the drag goes to the first
        /// object from `item` up its parents with an IDragHandler (none: nothing happens), which
        /// gets OnBeginDrag and OnDrag (Input.mousePosition is moved to `position`); on release
        /// OnDrop goes to the first object from `target` up with an IDropHandler, then OnEndDrag.
        /// An exception in a handler is logged and the sequence goes on.</summary>
        public static PointerEventData DragAndDrop(GameObject item, GameObject target, Vector2 position)
        {
            var data = new PointerEventData(active) { position = Input.mousePosition, pointerDrag = HandlerUp<IDragHandler>(item) };
            if (data.pointerDrag == null) return data;
            Send<IBeginDragHandler>(data.pointerDrag, h => h.OnBeginDrag(data));
            data.delta = position - data.position;
            data.position = position;
            Input.mousePosition = position;
            Send<IDragHandler>(data.pointerDrag, h => h.OnDrag(data));
            var drop = HandlerUp<IDropHandler>(target);
            if (drop != null) Send<IDropHandler>(drop, h => h.OnDrop(data));
            if (data.pointerDrag) Send<IEndDragHandler>(data.pointerDrag, h => h.OnEndDrag(data));
            return data;
        }

        static List<T> Handlers<T>(GameObject go)
        {
            var list = new List<T>();
            if (go && go.activeInHierarchy)
                foreach (var c in go.GetComponents<T>())
                    if (!(c is Behaviour b) || b.isActiveAndEnabled) list.Add(c);
            return list;
        }
        static GameObject HandlerUp<T>(GameObject go)
        {
            for (var t = go ? go.transform : null; t != null; t = t.parent)
                if (Handlers<T>(t.gameObject).Count > 0) return t.gameObject;
            return null;
        }
        static void Send<T>(GameObject go, Action<T> call)
        {
            foreach (var h in Handlers<T>(go))
            {
                try { call(h); }
                catch (Exception e) { Debug.LogException(e); }
            }
        }
    }
}
