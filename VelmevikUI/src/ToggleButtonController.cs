/*
 * A button that flips a boolean on each click and raises OnChangeValue only when the value really
 * changes. While the controller is enabled, an optional style class is added or removed to match.
 */
using UnityEngine;
using UnityEngine.Events;

namespace Velmevik.UI
{
    public class ToggleButtonController : ButtonController
    {
        [Header("Toggle Button")]
        [SerializeField] private bool _value = false;

        [SerializeField] private string _changeStyleName = "";

        public UnityEvent<bool> OnChangeValue = new UnityEvent<bool>();

        public bool Value {
            get => _value;
            set {
                if (_value != value)
                {
                    _value = value;
                    OnChangeValue?.Invoke(value);
                }
            }
        }

        protected override void Awake() {
            base.Awake();

            // Subscribed after the base Click handler, so OnClick listeners run before the value
            // flips.
            ButtonView.clicked += () => Value = !_value;
        }

        private void OnEnable()
        {
            OnChangeValue.AddListener(SetToggleView);
        }

        private void OnDisable()
        {
            OnChangeValue.RemoveListener(SetToggleView);
        }

        private void SetToggleView(bool value)
        {
            // An empty style name turns the styling off; the value still changes.
            if (_changeStyleName == "") return;

            if (value) AddStyle(_changeStyleName);
            else RemoveStyle(_changeStyleName);
        }
    }
}
