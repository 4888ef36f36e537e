using System;
using UnityEngine;

namespace Velmevik.EditorAttributes
{
    /// <summary>
    /// Marks a field that depends on another field of the same component: it applies only while
    /// that field holds the given value. The inspector's drawer belongs to the editor.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class ParameterConditionAttribute : PropertyAttribute
    {
        private string _parameterName;
        public string ParameterName => _parameterName;

        private bool _parameterValue;
        public bool ParameterValue => _parameterValue;

        public ParameterConditionAttribute(string parameterName, bool parameterValue = true) {
            _parameterName = parameterName;
            _parameterValue = parameterValue;
        }
    }
}
