/*
 * Window contract whose SwitchUI closes this window first, then opens the target.
 */
namespace Velmevik.UI
{
    public interface IUIWindow
    {
        void OpenWindow();
        void CloseWindow();

        public void SwitchUI(IUIWindow showUI)
        {
            CloseWindow();
            showUI.OpenWindow();
        }

    }
}
