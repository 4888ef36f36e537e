/*
 * Base for text-element controllers. It casts the found element to TextElement, optionally
 * replaces its text with an inspector string at Awake, and exposes the text through Text.
 */
using Velmevik.EditorAttributes;
using UnityEngine;
using UnityEngine.UIElements;

namespace Velmevik.UI
{
    public abstract class TextElementController : VisualElementController
    {
        [Header("Text")]
        [SerializeField] private bool _useCustomLabel;
        [SerializeField, ParameterCondition(nameof(_useCustomLabel), true)] private string _customLabel;

        private TextElement _textView;
        public TextElement TextView => _textView;

        protected override void Awake() {
            base.Awake();

            _textView = VisualElementView as TextElement;

            if (_useCustomLabel) _textView.text = _customLabel;
        }

        /// <summary>
        /// Reads and writes the element directly, so it works only after Awake has found it.
        /// </summary>
        public string Text {
            get => _textView.text;
            set => _textView.text = value;
        }
    }
}
