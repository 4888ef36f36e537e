/*
 * Shows an image by setting an element's background to a sprite: the inspector sprite at Awake
 * when enabled, or any sprite later passed to SetImage.
 */
using Velmevik.EditorAttributes;
using UnityEngine;

namespace Velmevik.UI
{
    public class ImageVisualController : VisualElementController
    {
        [Header("Image")]
        [SerializeField] private bool _useCustomImage;
        [ParameterCondition(nameof(_useCustomImage))]
        [SerializeField] private Sprite _customImage;

        protected override void Awake() {
            base.Awake();

            if(_useCustomImage) VisualElementView.style.backgroundImage = new(_customImage);
        }

        public void SetImage(Sprite sprite) {
            VisualElementView.style.backgroundImage = new(sprite);
        }
    }
}
