/*
 * Immutable pair of carousel indices, before and after a step, passed to OnNext and OnPrevious
 * listeners.
 */
namespace Velmevik.UI
{
    public struct CarouselSetImageEvent
    {
        private int _oldIndex;
        public int OldIndex => _oldIndex;

        private int _newIndex;
        public int NewIndex => _newIndex;

        public CarouselSetImageEvent(int oldIndex, int newIndex) {
            _oldIndex = oldIndex;
            _newIndex = newIndex;
        }
    }
}
