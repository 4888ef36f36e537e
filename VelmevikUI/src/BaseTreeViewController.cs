/*
 * Base for tree-view controllers. Once the shared Awake finds the element, it is cast to
 * BaseTreeView and exposed to subclasses.
 */
using UnityEngine.UIElements;

namespace Velmevik.UI
{
    public abstract class BaseTreeViewController : VisualElementController
    {
        private BaseTreeView _baseTreeView;

        public BaseTreeView BaseTreeView => _baseTreeView;

        protected override void Awake() {
            base.Awake();

            _baseTreeView = VisualElementView as BaseTreeView;
        }
    }
}
