using UnityEngine;
using UnityEngine.UIElements;

namespace Velmevik.UI
{
    /// <summary>
    /// UIElements, keep reference to the visual element.
    /// </summary>
    public class VisualElementController : MonoBehaviour, IVisualElement
    {
        [Header("General")]
        /// <summary> UIDocument of the visual element. </summary>        
        [SerializeField] private UIDocument _document;

        /// <summary> Name of the visual element in the document. </summary>
        [SerializeField] private string _viewName;

        /// <summary>
        /// When false, Awake sets display to none, so the element takes no layout space until
        /// ShowUI.
        /// </summary>
        [SerializeField] private bool _isStartingShow = true;

        private VisualElement _visualElementView;

        public UIDocument Document => _document;
        public VisualElement VisualElementView => _visualElementView;

        /// <summary>
        /// Waking up the controller and retrieving the visual component.
        /// </summary>
        protected virtual void Awake()
        {          
            // Logging and returning leaves the view null, and subclasses still run the rest of
            // their Awake on that null view.
            if (CheckPossibilityUseUI() == false) return;

            // Cached once here so later calls don't search the tree again.
            _visualElementView = SearchView();

            // Only hides. A true value keeps whatever display the document's styles give.
            if (!_isStartingShow) SetViewDisplayability(_visualElementView, _isStartingShow); 
        }

        /// <summary>
        /// Add style class.
        /// </summary>
        public void AddStyle(string style) {
            _visualElementView.AddToClassList(style);
        }

        /// <summary>
        /// Remove style class.
        /// </summary>
        public void RemoveStyle(string style) {
            _visualElementView.RemoveFromClassList(style);
        }

        /// <summary>
        /// Search field with a name.
        /// </summary>
        /// <returns>Visual element.</returns>
        public VisualElement SearchView() {
            // Searches from the document root on every call. With duplicated names, Q returns the
            // first match.
            return _document.rootVisualElement.Q(_viewName);
        }        
       
        /// <summary>
        /// Display the user interface.
        /// </summary>
        public void ShowUI() {            
            SetViewDisplayability(_visualElementView, true);
        }

        /// <summary>
        /// Hide the user interface.
        /// </summary>
        public void HideUI() {            
            SetViewDisplayability(_visualElementView, false);
        }

        /// <summary>
        /// Set the displayability of a field.
        /// </summary>
        /// <param name="view">Visual element.</param>
        /// <param name="isDisplayable">Possibility of display.</param>
        protected void SetViewDisplayability(VisualElement view, bool isDisplayable) {
            // None removes the element from layout, unlike SetViewVisibility, which keeps its
            // space.
            view.style.display = isDisplayable ? DisplayStyle.Flex : DisplayStyle.None;
        }

        /// <summary>
        /// Set the displayability of a field.
        /// </summary>
        /// <param name="view">Visual element.</param>
        /// <param name="isDisplayable">Possibility of display.</param>
        protected void SetViewDisplayability(string view, bool isDisplayable) {
            // Looks the name up under this controller's view, not the whole document.
            VisualElementView.Q(view).style.display = isDisplayable ? DisplayStyle.Flex : DisplayStyle.None;            
        }

        /// <summary>
        /// Set the visibility of a field.
        /// </summary>
        /// <param name="view">Visual element.</param>
        /// <param name="isVisible">Possibility of visibility.</param>
        protected void SetViewVisibility(VisualElement view, bool isVisible)
        {
            // Hidden keeps the element's layout space. Use display to collapse it.
            view.style.visibility = isVisible ? Visibility.Visible : Visibility.Hidden;            
        }

        /// <summary>
        /// Warns instead of throwing, so a misconfigured controller does not stop the rest of the
        /// scene.
        /// </summary>
        private bool CheckPossibilityUseUI()
        {
            if (_document == null) {
                Debug.LogWarning($"{gameObject.name} ({name}): UIDocument is null!");
                return false;
            }

            if (_viewName == "")
            {
                Debug.LogWarning($"{gameObject.name} ({name}): ViewName is empty!");
                return false;
            }

            return true;
        }
    }
}
