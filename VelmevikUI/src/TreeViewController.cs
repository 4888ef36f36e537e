/*
 * Exposes the base tree view as a TreeView, or null otherwise.
 */
using UnityEngine.UIElements;

namespace Velmevik.UI
{
    public class TreeViewController : BaseTreeViewController
    {
        public TreeView TreeViewList => BaseTreeView as TreeView;
    }
}
