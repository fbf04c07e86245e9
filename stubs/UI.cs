// Stand-in for Unity's UI, events, event systems and TextMeshPro: no renderer; only the members
// that the game and the player call.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    public abstract class UnityEventBase
    {
        protected List<Delegate> calls = new List<Delegate>();

        /// <summary>A copy whose listeners on copied objects call the copies.</summary>
        internal UnityEventBase Copy(Dictionary<Object, Object> map)
        {
            var copy = (UnityEventBase)MemberwiseClone();
            copy.calls = calls.ConvertAll(d => d.Target is Object o && map.ContainsKey(o) ? Delegate.CreateDelegate(d.GetType(), map[o], d.Method) : d);
            return copy;
        }
    }

    public class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityAction call) { calls.Add(call); }
        public void Invoke() { foreach (UnityAction call in calls.ToArray()) call(); }
    }

    public class UnityEvent<T0> : UnityEventBase
    {
        public void AddListener(UnityAction<T0> call) { calls.Add(call); }
        public void Invoke(T0 arg0) { foreach (UnityAction<T0> call in calls.ToArray()) call(arg0); }
    }
}

namespace UnityEngine.UI
{
    using UnityEngine.Events;

    public class VertexHelper
    {
        public int currentVertCount { get; private set; }
        public void Clear() { currentVertCount = 0; }
        internal void AddQuad() { currentVertCount += 4; }
    }

    public class Graphic : MonoBehaviour
    {
        public Color color = Color.white;
        /// <summary>
        /// Both do nothing here; in Unity they mark the graphic for a rebuild at the next canvas
        /// update.
        /// </summary>
        public virtual void SetMaterialDirty() { }
        public virtual void SetVerticesDirty() { }

        /// <summary>By default one quad.</summary>
        protected virtual void OnPopulateMesh(VertexHelper vh)
        {
            vh.Clear();
            vh.AddQuad();
        }

        /// <summary>A graphic whose mesh is empty draws nothing.</summary>
        public bool Draws()
        {
            var vh = new VertexHelper();
            OnPopulateMesh(vh);
            return vh.currentVertCount > 0;
        }
    }

    public class Image : Graphic
    {
        public Sprite sprite;
    }

    public class Button : MonoBehaviour
    {
        public bool interactable = true;
        public UnityEvent onClick = new UnityEvent();
    }

    public class Slider : MonoBehaviour
    {
        /// <summary>
        /// A plain field here: setting value calls no onValueChanged listener, and the same holds
        /// for Toggle.isOn, whereas in Unity setting either one sends the event to its listeners.
        /// </summary>
        public float value;
        public UnityEvent<float> onValueChanged = new UnityEvent<float>();
    }

    public class Toggle : MonoBehaviour
    {
        public bool isOn;
        public UnityEvent<bool> onValueChanged = new UnityEvent<bool>();
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData
    {
        public Vector2 position;
    }

    public class EventTrigger : MonoBehaviour
    {
        public virtual void OnPointerDown(PointerEventData eventData) { }
        public virtual void OnPointerUp(PointerEventData eventData) { }
        public virtual void OnDrag(PointerEventData eventData) { }
        public virtual void OnEndDrag(PointerEventData eventData) { }
    }
}

namespace TMPro
{
    using UnityEngine.UI;

    public class TextMeshProUGUI : Graphic
    {
        public string text = "";
        /// <summary>50 units a line.</summary>
        public float preferredHeight { get { return text.Split('\n').Length * 50f; } }
    }
}
