/*
 * Controls a Toggle. The found element, also available as BaseField, is cast to Toggle, and each
 * change is forwarded as the new bool through OnChangeValue, alongside the optional label from
 * BaseFieldController.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UIElements;

namespace Velmevik.UI
{
    public class ToggleController : BaseFieldController<bool>
    {
        [SerializeField] private UnityEvent<bool> _onChangeValue = new UnityEvent<bool>();
        public UnityEvent<bool> OnChangeValue => _onChangeValue;

        [Header("Toggle Settings")]
        private Toggle _toggleButton;

        public Toggle ToggleButton => _toggleButton;

        protected override void Awake() {
            base.Awake();

            _toggleButton = VisualElementView as Toggle;
            _toggleButton.RegisterCallback<ChangeEvent<bool>>((evt) => _onChangeValue?.Invoke(evt.newValue));            
        }
    }
}
