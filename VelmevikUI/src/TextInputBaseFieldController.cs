/*
 * Text-input field controllers, with a string variant. The field found by BaseFieldController is
 * viewed as TextInputBaseField<T>, its read-only state follows IsReadOnly, and each value change
 * is forwarded as the new T through OnChangeValue.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UIElements;

namespace Velmevik.UI
{
    public class StringTextFieldController : TextInputBaseFieldController<string> { }

    public abstract class TextInputBaseFieldController<T> : BaseFieldController<T>
    {
        [SerializeField] private UnityEvent<T> _onChangeValue = new UnityEvent<T>();
        public UnityEvent<T> OnChangeValue => _onChangeValue;

        [SerializeField] private bool _isReadOnly = false;

        /// <summary>
        /// Re-cast from BaseField on each access; BaseField is set by the base Awake.
        /// </summary>
        public TextInputBaseField<T> TextInputFieldView => BaseField as TextInputBaseField<T>;
        public T Value
        {
            get => TextInputFieldView.value;
            set => TextInputFieldView.value = value;
        }
        public bool IsReadOnly
        {
            get => _isReadOnly;
            set
            {
                _isReadOnly = value;
                TextInputFieldView.isReadOnly = IsReadOnly;
            }
        }        

        protected override void Awake() {
            base.Awake();

            // Runs after base.Awake so BaseField is set, then pushes the inspector read-only flag
            // to the field.
            TextInputFieldView.isReadOnly = _isReadOnly;
            TextInputFieldView.RegisterValueChangedCallback(ChangeValue);
        }

        private void ChangeValue(ChangeEvent<T> evt)
        {
            _onChangeValue?.Invoke(evt.newValue);
        }

        /// <summary>
        /// These listen for string change events on the field whatever T is, separately from
        /// OnChangeValue.
        /// </summary>
        public void AddChangeTextListener(EventCallback<ChangeEvent<string>> value) {
            TextInputFieldView.RegisterCallback(value);
        }

        public void RemoveChangeTextListener(EventCallback<ChangeEvent<string>> value) {
            TextInputFieldView.UnregisterCallback(value);
        }
    }
}
