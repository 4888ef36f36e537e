/*
 * Contract for anything whose UI can be shown or hidden on demand.
 */
namespace Velmevik.UI
{
    public interface IVisualElement
    {
        void ShowUI();
        void HideUI();
    }
}
