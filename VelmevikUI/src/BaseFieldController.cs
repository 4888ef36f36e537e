/*
 * Base for controllers whose view is a BaseField<T>. After the shared Awake finds the element, it
 * is cast to BaseField<T>, and its label is optionally replaced with the inspector text.
 */
using Velmevik.EditorAttributes;
using UnityEngine;
using UnityEngine.UIElements;

namespace Velmevik.UI
{
    /// <summary>
    /// Inheritable from BaseField controllers.
    /// </summary>
    /// <typeparam name="T">Type of BaseField.</typeparam>
    public abstract class BaseFieldController<T> : VisualElementController
    {
        [SerializeField] private bool _useCustomLabel;
        [SerializeField, ParameterCondition(nameof(_useCustomLabel), true)] private string _customLabel;

        private BaseField<T> _baseField;
        public BaseField<T> BaseField => _baseField;

        protected override void Awake() {
            base.Awake();

            _baseField = VisualElementView as BaseField<T>;

            // The custom label is applied only when the flag is set; otherwise the label from the
            // document stays.
            if (_useCustomLabel) _baseField.label = _customLabel;
        }
    }
}
