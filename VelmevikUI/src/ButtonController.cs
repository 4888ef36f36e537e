/*
 * Wraps a UI Toolkit Button found by the base controllers. Its click, mouse-over and mouse-leave
 * callbacks are relayed to inspector-assignable UnityEvents, and its enabled state follows the
 * IsActive flag.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UIElements;

namespace Velmevik.UI
{
    public class ButtonController : TextElementController
    {
        [Header("Button")]

        [SerializeField] private bool _isActive = true;

        [SerializeField] UnityEvent _onClick = new UnityEvent();
        public UnityEvent OnClick => _onClick;

        [SerializeField] UnityEvent _onHover = new UnityEvent();
        public UnityEvent OnHover => _onHover;

        [SerializeField] UnityEvent _onLeave = new UnityEvent();
        public UnityEvent OnLeave => _onLeave;

        private Button _buttonView;
        public Button ButtonView => _buttonView;

        public bool IsActive
        {
            get => _isActive;
            // Setting IsActive pushes the value to the Button at once; the serialized field alone
            // only takes effect in Awake.
            set
            {
                _isActive = value;
                ButtonView.SetEnabled(IsActive);
            }
        }

        protected override void Awake() {
            base.Awake();
            _buttonView = TextView as Button;

            _buttonView.clicked += Click;
            _buttonView.RegisterCallback<MouseOverEvent>(Hover);
            _buttonView.RegisterCallback<MouseLeaveEvent>(Leave);

            // Applies the inspector value of _isActive at startup, because the property setter
            // does not run for serialized values.
            _buttonView.SetEnabled(IsActive);
        }

        private void Click() {
            _onClick?.Invoke();
        }

        private void Hover(MouseOverEvent evt) {
            _onHover?.Invoke();
        }

        private void Leave(MouseLeaveEvent evt) {
            _onLeave?.Invoke();
        }
    }
}
