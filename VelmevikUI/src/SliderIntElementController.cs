/*
 * Controls a SliderInt found by the base controller and forwards each value change, as the new
 * integer, to the inspector-assignable OnChangeValue event.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UIElements;

namespace Velmevik.UI
{    
    public class SliderIntElementController : VisualElementController
    {
        [Header("Slider")]
        [SerializeField] private UnityEvent<int> _onChangeValue = new UnityEvent<int>();
        public UnityEvent<int> OnChangeValue => _onChangeValue;

        private SliderInt _slider;
        public SliderInt SliderInt => _slider;

        protected override void Awake()
        {
            base.Awake();
            _slider = VisualElementView as SliderInt;

            _slider.RegisterCallback<ChangeEvent<int>>((evt) => _onChangeValue?.Invoke(evt.newValue));
        }
    }
}
