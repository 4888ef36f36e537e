/*
 * Holds a list of sprites and a current index, and steps the index forward or back with
 * wrap-around. Each step is announced through an event carrying the old and new index. Start binds
 * the inspector list, which raises OnCarouselInitialized.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

namespace Velmevik.UI
{
    public class CarouselController : MonoBehaviour
    {
        [SerializeField] private float _scrollingSpeed = 1f;
        [SerializeField] private float _scrollingDelay = 5f;

        public float ScrollingDuration => _scrollingSpeed;
        public float ScrollingDelay => _scrollingDelay;

        public UnityEvent OnCarouselInitialized = new UnityEvent();
        public UnityEvent<CarouselSetImageEvent> OnNext = new UnityEvent<CarouselSetImageEvent>();
        public UnityEvent<CarouselSetImageEvent> OnPrevious = new UnityEvent<CarouselSetImageEvent>();

        private List<Sprite> _images;
        public List<Sprite> Images => _images;

        private int _correntImageIndex;
        public int CorrentImage => _correntImageIndex;

        [SerializeField] List<Sprite> _tempSpriteList;

        void Start() {
            BindCollection(_tempSpriteList);
        }

        public void BindCollection(List<Sprite> images) {            
            _images = images;

            CarouselInitialized();            
        }

        private void CarouselInitialized()
        {
            OnCarouselInitialized?.Invoke();
        }

        [ContextMenu("Next")]
        public void Next() {
            var oldIndex = _correntImageIndex;
            // Wraps to 0 after the last image: with 3 images, index 2 becomes (2 + 1) % 3 = 0. The
            // bound list must hold at least one sprite.
            _correntImageIndex = (_correntImageIndex + 1) % _images.Count;
            OnNext?.Invoke(new CarouselSetImageEvent(oldIndex, _correntImageIndex));
        }

        [ContextMenu("Previous")]
        public void Previous() {
            var oldIndex = _correntImageIndex;
            // Adding Count before the modulo keeps the result non-negative: with 3 images, index 0
            // becomes (0 - 1 + 3) % 3 = 2.
            _correntImageIndex = (_correntImageIndex - 1 + _images.Count) % _images.Count;
            OnPrevious?.Invoke(new CarouselSetImageEvent(oldIndex, _correntImageIndex));
        }
    }
}
