/*
 * Numeric text-field controllers for int and uint. They share a base that adds an optional
 * inspector range, defaulting to 0 to 1, on top of text-input behaviour.
 */
using Velmevik.EditorAttributes;
using UnityEngine;

namespace Velmevik.UI
{
    public class IntTextFieldController : NumericTextFieldController<int> { }
    public class UintTextFieldController : NumericTextFieldController<uint> { }

    public abstract class NumericTextFieldController<T> : TextInputBaseFieldController<T>
    {
        [Header("Numeric Settings")]
        [SerializeField] protected bool _useRange;
        [ParameterCondition(nameof(_useRange))]
        [SerializeField] protected Vector2 _range = new Vector2(0, 1);
    }
}
