/*
 * Base for UIDocument-backed windows: Awake caches the sibling VisualElementController and
 * UIDocument, and open or close requests are forwarded to that controller's ShowUI and HideUI.
 */
using UnityEngine;
using UnityEngine.UIElements;

namespace Velmevik.UI
{
    /// <summary> 
    /// Base UI Controller
    /// クラス分け 見えるか見えないかの判定とVisualElementの取得
    ///
    /// 使いまわすべきコンポーネント
    /// </summary>
    [RequireComponent(typeof(VisualElementController))]
    [RequireComponent(typeof(UIDocument))]
    public abstract class BaseUIController : MonoBehaviour, IUIWindow
    {
        /// <summary>UIを描画するコントローラー</summary>
        private VisualElementController _visualElement;
        private UIDocument _uIDocument;
        public VisualElement VisualElement => _visualElement.VisualElementView;
        public VisualElement Root => _uIDocument.rootVisualElement;

        /// <summary>
        /// Subclasses overriding Awake must call base.Awake, or OpenWindow, CloseWindow,
        /// VisualElement and Root will hit null fields.
        /// </summary>
        protected virtual void Awake()
        {
            _visualElement = GetComponent<VisualElementController>();
            _uIDocument = GetComponent<UIDocument>();
        }

        public virtual void OpenWindow()
        {
            _visualElement.ShowUI();

        }

        public virtual void CloseWindow()
        {
            _visualElement.HideUI();
        }
  }
}
