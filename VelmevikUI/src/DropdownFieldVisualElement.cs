/*
 * Controls a DropdownField found by the base controller. It applies an optional custom label,
 * forwards each value change as its new string through OnChangeValue, and lets code look up, add
 * and select choices.
 */
using Velmevik.EditorAttributes;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UIElements;

namespace Velmevik.UI
{
    public class DropdownFieldVisualElement : VisualElementController
    {
        [SerializeField] private bool _useCustomLabel;
        [SerializeField, ParameterCondition(nameof(_useCustomLabel), true)] private string _customLabel;

        public UnityEvent<string> OnChangeValue;

        private DropdownField _dropdownField;
        public DropdownField DropdownField => _dropdownField;

        protected override void Awake() 
        {
            base.Awake();
            _dropdownField = VisualElementView as DropdownField;

            if (_useCustomLabel) _dropdownField.label = _customLabel;

            _dropdownField.RegisterCallback<ChangeEvent<string>>(
                (evt) =>
                {
                    OnChangeValue?.Invoke(evt.newValue);
                });
        }

        /// <summary>
        /// Returns -1 when the string is not among the choices.
        /// </summary>
        public int IndexOf(string value) => _dropdownField.choices.IndexOf(value);

        public void AddChoices(string choice, bool isChoice = false) {
            _dropdownField.choices.Add(choice);

            // Assigning value makes the new choice current, which raises the ChangeEvent listened
            // to in Awake when it differs from the old value.
            if(isChoice) _dropdownField.value = choice;            
        }

        public void SetChoice(string choice) {
            _dropdownField.value = choice;            
        }
    }
}
