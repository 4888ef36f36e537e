// Stand-in for Unity (UnityEngine.UIElements, UI Toolkit): a tree of named elements with inline
// style, class lists, enabled state and events sent to an element. It draws nothing and lays
// nothing out. It is not Unity.
using System;
using System.Collections.Generic;

namespace UnityEngine.UIElements
{
    /// <summary>The document's tree is built by the host, as the document's file would hold it.</summary>
    public class UIDocument : MonoBehaviour
    {
        private readonly VisualElement _rootVisualElement = new VisualElement();
        public VisualElement rootVisualElement => _rootVisualElement;
    }

    public enum DisplayStyle { Flex, None }

    public enum Visibility { Visible, Hidden }

    public struct Background
    {
        public Sprite sprite;
    }

    public struct StyleBackground
    {
        public Background value;

        public StyleBackground(Sprite sprite) {
            value = new Background { sprite = sprite };
        }
    }

    public interface IStyle
    {
        DisplayStyle display { get; set; }
        Visibility visibility { get; set; }
        StyleBackground backgroundImage { get; set; }
    }

    public class VisualElement
    {
        private class InlineStyle : IStyle
        {
            public DisplayStyle display { get; set; }
            public Visibility visibility { get; set; }
            public StyleBackground backgroundImage { get; set; }
        }

        private readonly List<VisualElement> _children = new List<VisualElement>();
        private readonly HashSet<string> _classList = new HashSet<string>();
        private readonly Dictionary<Type, Delegate> _callbacks = new Dictionary<Type, Delegate>();

        public string name { get; set; }
        public IStyle style { get; } = new InlineStyle();
        public bool enabledSelf { get; private set; } = true;

        /// <summary>
        /// Unity removes the child from any previous parent first; this stub only appends it and
        /// keeps no parent link.
        /// </summary>
        public void Add(VisualElement child) => _children.Add(child);

        public IEnumerable<VisualElement> Children() => _children;

        public void AddToClassList(string className) => _classList.Add(className);

        public void RemoveFromClassList(string className) => _classList.Remove(className);

        public bool ClassListContains(string className) => _classList.Contains(className);

        public void SetEnabled(bool value) => enabledSelf = value;

        public void RegisterCallback<TEventType>(EventCallback<TEventType> callback) where TEventType : EventBase<TEventType> {
            _callbacks.TryGetValue(typeof(TEventType), out Delegate callbacks);
            _callbacks[typeof(TEventType)] = Delegate.Combine(callbacks, callback);
        }

        public void UnregisterCallback<TEventType>(EventCallback<TEventType> callback) where TEventType : EventBase<TEventType> {
            if (_callbacks.TryGetValue(typeof(TEventType), out Delegate callbacks))
                _callbacks[typeof(TEventType)] = Delegate.Remove(callbacks, callback);
        }

        /// <summary>
        /// Runs the element's callbacks for the event, or those of the element that holds the
        /// event's pointer. A disabled element gets no events.
        /// </summary>
        public void SendEvent(EventBase e) {
            VisualElement target = this;
            if (e is IPointerEvent pointer && PointerCaptureHelper.captures.TryGetValue(pointer.pointerId, out VisualElement capturing))
                target = capturing;
            // Only the target's own callbacks run here, whereas in Unity the event also trickles
            // down and bubbles up through the target's parents.
            if (target.enabledSelf && target._callbacks.TryGetValue(e.GetType(), out Delegate callbacks)) e.Invoke(callbacks);
        }
    }

    public static class UQueryExtensions
    {
        /// <summary>The element itself or its first descendant of that name, else null.</summary>
        public static VisualElement Q(this VisualElement e, string name) {
            if (e.name == name) return e;
            foreach (VisualElement child in e.Children()) {
                VisualElement found = child.Q(name);
                if (found != null) return found;
            }
            return null;
        }
    }

    public static class PointerCaptureHelper
    {
        /// <summary>The element that holds each captured pointer.</summary>
        internal static readonly Dictionary<int, VisualElement> captures = new Dictionary<int, VisualElement>();

        public static void CapturePointer(VisualElement handler, int pointerId) => captures[pointerId] = handler;

        public static void ReleasePointer(VisualElement handler, int pointerId) {
            if (captures.TryGetValue(pointerId, out VisualElement capturing) && capturing == handler) captures.Remove(pointerId);
        }
    }

    public delegate void EventCallback<in TEventType>(TEventType evt);

    public abstract class EventBase
    {
        internal abstract void Invoke(Delegate callbacks);
    }

    public abstract class EventBase<T> : EventBase where T : EventBase<T>
    {
        internal override void Invoke(Delegate callbacks) => ((EventCallback<T>)callbacks)?.Invoke((T)this);
    }

    public class ChangeEvent<T> : EventBase<ChangeEvent<T>>
    {
        public T previousValue { get; }
        public T newValue { get; }

        public ChangeEvent(T previousValue, T newValue) {
            this.previousValue = previousValue;
            this.newValue = newValue;
        }
    }

    public class ClickEvent : EventBase<ClickEvent> { }

    public class MouseOverEvent : EventBase<MouseOverEvent> { }

    public class MouseLeaveEvent : EventBase<MouseLeaveEvent> { }

    public interface IPointerEvent
    {
        int pointerId { get; }
        Vector2 position { get; }
    }

    public abstract class PointerEventBase<T> : EventBase<T>, IPointerEvent where T : PointerEventBase<T>
    {
        public int pointerId { get; init; }
        public Vector2 position { get; init; }
    }

    public class PointerDownEvent : PointerEventBase<PointerDownEvent> { }

    public class PointerMoveEvent : PointerEventBase<PointerMoveEvent> { }

    public class PointerUpEvent : PointerEventBase<PointerUpEvent> { }

    public class TextElement : VisualElement
    {
        public string text { get; set; }
    }

    public class Label : TextElement { }

    public class Button : TextElement
    {
        public event Action clicked;

        public Button() {
            RegisterCallback<ClickEvent>(evt => clicked?.Invoke());
        }
    }

    public abstract class BaseField<TValueType> : VisualElement
    {
        private TValueType _value;

        public string label { get; set; }

        /// <summary>Setting a different value sends a ChangeEvent to the field.</summary>
        public TValueType value {
            get => _value;
            set {
                if (EqualityComparer<TValueType>.Default.Equals(_value, value)) return;
                TValueType previous = _value;
                _value = value;
                SendEvent(new ChangeEvent<TValueType>(previous, value));
            }
        }
    }

    public static class INotifyValueChangedExtensions
    {
        public static void RegisterValueChangedCallback<T>(this BaseField<T> control, EventCallback<ChangeEvent<T>> callback) =>
            control.RegisterCallback(callback);
    }

    public abstract class TextInputBaseField<TValueType> : BaseField<TValueType>
    {
        public bool isReadOnly { get; set; }
    }

    public class TextField : TextInputBaseField<string> { }

    public class IntegerField : TextInputBaseField<int> { }

    public class UnsignedIntegerField : TextInputBaseField<uint> { }

    public class Toggle : BaseField<bool> { }

    public class DropdownField : BaseField<string>
    {
        public List<string> choices { get; set; } = new List<string>();
    }

    public class SliderInt : BaseField<int> { }

    public class ScrollView : VisualElement
    {
        public Vector2 scrollOffset { get; set; }
    }

    public abstract class BaseTreeView : VisualElement { }

    public class TreeView : BaseTreeView { }
}
