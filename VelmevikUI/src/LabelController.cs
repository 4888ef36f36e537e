/*
 * Text element controller with no behaviour beyond the shared TextElementController.
 */
using UnityEngine;
using UnityEngine.UIElements;

namespace Velmevik.UI
{
    public class LabelController : TextElementController
    {
        
    }
}
