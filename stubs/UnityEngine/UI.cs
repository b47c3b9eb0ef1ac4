// Plain stand-in of the Unity engine (no rendering): UI widgets, drag handlers and UnityEvents.
using System;
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);
    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

    public abstract class UnityEventBase
    {
        protected readonly List<Delegate> calls = new List<Delegate>();

        public void RemoveAllListeners() => calls.Clear();
    }

    public class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityAction call) => calls.Add(call);
        public void RemoveListener(UnityAction call) => calls.Remove(call);

        public void Invoke()
        {
            foreach (UnityAction call in calls.ToArray())
                call();
        }
    }

    public class UnityEvent<T0> : UnityEventBase
    {
        public void AddListener(UnityAction<T0> call) => calls.Add(call);
        public void RemoveListener(UnityAction<T0> call) => calls.Remove(call);

        public void Invoke(T0 arg0)
        {
            foreach (UnityAction<T0> call in calls.ToArray())
                call(arg0);
        }
    }
}

namespace UnityEngine.EventSystems
{
    public abstract class UIBehaviour : MonoBehaviour
    {
        protected virtual void Start()
        {
        }
    }

    public interface IBeginDragHandler
    {
        void OnBeginDrag(PointerEventData eventData);
    }

    public interface IDragHandler
    {
        void OnDrag(PointerEventData eventData);
    }

    public interface IEndDragHandler
    {
        void OnEndDrag(PointerEventData eventData);
    }

    public class PointerEventData
    {
        public Vector2 position { get; set; }
    }
}

namespace UnityEngine.UI
{
    public abstract class Graphic : UIBehaviour
    {
        public Color color { get; set; } = Color.white;
        public Material material { get; set; }
        public RectTransform rectTransform => (RectTransform)transform;
    }

    public abstract class MaskableGraphic : Graphic
    {
    }

    public class Image : MaskableGraphic
    {
        public Sprite sprite { get; set; }
        public float fillAmount { get; set; } = 1;
    }

    public class Text : MaskableGraphic
    {
        public string text { get; set; }
    }

    public class Selectable : UIBehaviour
    {
        private Graphic _targetGraphic;

        // Like the editor when the widget is added: the graphic on the same object unless one is set.
        public Graphic targetGraphic
        {
            get { return _targetGraphic != null ? _targetGraphic : _targetGraphic = GetComponent<Graphic>(); }
            set { _targetGraphic = value; }
        }

        public bool interactable { get; set; } = true;
    }

    public class Button : Selectable
    {
        public class ButtonClickedEvent : UnityEvent
        {
        }

        public ButtonClickedEvent onClick { get; set; } = new ButtonClickedEvent();
    }

    public class Toggle : Selectable
    {
        public class ToggleEvent : UnityEvent<bool>
        {
        }

        private bool _isOn;

        public ToggleEvent onValueChanged { get; set; } = new ToggleEvent();

        public bool isOn
        {
            get { return _isOn; }
            set
            {
                if (_isOn == value)
                    return;
                _isOn = value;
                onValueChanged.Invoke(value);
            }
        }
    }

    public class Slider : Selectable
    {
        private float _value;

        public float value
        {
            get { return _value; }
            // Always clamps to 0..1 and raises no event in this stub. Unity's Slider clamps to its
            // minValue..maxValue range (0..1 by default) and invokes onValueChanged when the value
            // changes.
            set { _value = Mathf.Clamp01(value); }
        }
    }

    public class InputField : Selectable
    {
        public class OnChangeEvent : UnityEvent<string>
        {
        }

        private string _text = "";

        public OnChangeEvent onValueChanged { get; set; } = new OnChangeEvent();
        public Text textComponent { get; set; }

        public string text
        {
            get { return _text; }
            set
            {
                if (_text == value)
                    return;
                _text = value;
                if (textComponent != null)
                    textComponent.text = value;
                onValueChanged.Invoke(value);
            }
        }
    }

    // Layout passes run at the end of the frame in which the group was set dirty (at Start, and when its children change).
    public abstract class LayoutGroup : UIBehaviour
    {
        private static readonly List<LayoutGroup> dirty = new List<LayoutGroup>();

        public virtual void CalculateLayoutInputHorizontal()
        {
        }

        public abstract void CalculateLayoutInputVertical();
        public abstract void SetLayoutHorizontal();
        public abstract void SetLayoutVertical();

        protected override void Start()
        {
            base.Start();
            SetDirty();
        }

        protected virtual void OnTransformChildrenChanged() => SetDirty();

        protected void SetDirty()
        {
            if (isActiveAndEnabled && !dirty.Contains(this))
                dirty.Add(this);
        }

        internal static void Rebuild()
        {
            foreach (var g in dirty.ToArray())
            {
                dirty.Remove(g);
                if (g == null || !g.isActiveAndEnabled)
                    continue;
                g.CalculateLayoutInputHorizontal();
                g.SetLayoutHorizontal();
                g.CalculateLayoutInputVertical();
                g.SetLayoutVertical();
            }
        }
    }

    public class GridLayoutGroup : LayoutGroup
    {
        public Vector2 cellSize { get; set; } = new Vector2(100, 100);
        public Vector2 spacing { get; set; }

        public override void CalculateLayoutInputVertical()
        {
        }

        /// <summary>
        /// Empty here, as is SetLayoutVertical, so no child is moved or sized. Unity's
        /// GridLayoutGroup places each child into a cell of cellSize, with spacing between cells.
        /// </summary>
        public override void SetLayoutHorizontal()
        {
        }

        public override void SetLayoutVertical()
        {
        }
    }
}
