/*
 * Concrete window that can start hidden.
 */
using UnityEngine;

namespace Velmevik.UI
{
    public class UIController : BaseUIController
    {
        /// <summary>UIコントローラの制御に使用する</summary>
        [SerializeField] private bool _isStartActive = true;
        protected virtual void Start()
        {
            // Start runs after Awake, so the cached controller exists before closing.
            if (!_isStartActive) { CloseWindow(); }
        }
    }
}
