/*
 * When the inspector flag is set, lets a ScrollView be dragged by pointer. Pointer down starts a
 * drag and captures the pointer, each move shifts the scroll offset, and pointer up ends the drag.
 */
using UnityEngine;
using UnityEngine.UIElements;

namespace Velmevik.UI
{
    public class ScrollViewElementController : VisualElementController
    {
        ScrollView _scrollView;

        public ScrollView ScrollView => _scrollView;

        [SerializeField] private bool _useTouchScroll;

        private Vector2? lastMousePosition;
        private bool isDragging = false;

        protected override void Awake()      
        {
            base.Awake();

            _scrollView = VisualElementView as ScrollView;

            if (_useTouchScroll)
            {                
                _scrollView.RegisterCallback<PointerDownEvent>(OnPointerDown);
                _scrollView.RegisterCallback<PointerMoveEvent>(OnPointerMove);
                _scrollView.RegisterCallback<PointerUpEvent>(OnPointerUp);
            }
        }

        private void OnPointerDown(PointerDownEvent evt)
        {
            isDragging = true;
            lastMousePosition = evt.position;
            // Capturing sends later move and up events to the ScrollView even when the pointer
            // leaves it.
            PointerCaptureHelper.CapturePointer(_scrollView, evt.pointerId);
        }

        private void OnPointerMove(PointerMoveEvent evt)
        {
            if (!isDragging || !lastMousePosition.HasValue) return;

            // Получаем новую позицию указателя
            Vector2 currentPosition = evt.position;
            // Subtracting this delta from the offset makes the content follow the pointer:
            // dragging right by 10 pixels lowers scrollOffset.x by 10.
            Vector2 delta = currentPosition - lastMousePosition.Value;

            // Смещаем контент ScrollView
            _scrollView.scrollOffset -= delta;

            // Storing the new position makes each move apply only the motion since the previous
            // event, not since pointer down.
            lastMousePosition = currentPosition;
        }

        private void OnPointerUp(PointerUpEvent evt)
        {
            isDragging = false;
            lastMousePosition = null;
            PointerCaptureHelper.ReleasePointer(_scrollView, evt.pointerId);
        }
    }
}
