/*
 * Supplies one parameter value either as a fixed serialized string or live from a TrackableField,
 * as chosen by m_PropertyType, which defaults to Static. propertyValue returns the chosen source
 * as a trimmed string, and IsValid checks that the chosen source can yield a value.
 */
using System;
using UnityEngine.Analytics.Experimental.Tracker;

namespace UnityEngine.Analytics.Experimental
{
    namespace Tracker
    {
        [Serializable]
        public class ValueProperty
        {

            public enum PropertyType
            {
                Disabled,
                Static,
                Dynamic
            }

            [SerializeField] string m_ValueType;

            [SerializeField] TrackableField m_Target;

            [SerializeField] PropertyType m_PropertyType = PropertyType.Static;

            [SerializeField] string m_Value = string.Empty;

            public ValueProperty ()
            {
            }

            public string valueType
            {
                get { return m_ValueType; }
                set { m_ValueType = value; }
            }

            public string propertyValue
            {
                get
                {
                    // A Dynamic property with no target falls back to the static string rather
                    // than returning null.
                    if (m_PropertyType == PropertyType.Dynamic && m_Target != null)
                    {
                        var value = m_Target.GetValue ();
                        // Any value is reduced to its ToString form; for example, an int 42
                        // becomes "42".
                        return value == null ? null : value.ToString ().Trim ();
                    }

                    return m_Value == null ? null : m_Value.Trim ();
                }
            }

            public TrackableField target { get { return m_Target; } }

            public bool IsValid ()
            {
                switch (m_PropertyType)
                {
                case PropertyType.Static:
                    // An empty static value passes only when the declared type is not string, e.g.
                    // an empty value typed System.Int32, or with no type set, is valid.
                    return !string.IsNullOrEmpty (m_Value) || m_ValueType == null || Type.GetType (m_ValueType) != typeof(string);
                case PropertyType.Dynamic:
                    // Reads the tracked member once just to test it, so a path that resolves to
                    // null makes the property invalid.
                    return m_Target != null && m_Target.GetValue () != null;
                default:
                    // Disabled, or any unknown enum value, is never valid.
                    return false;
                }
            }
        }
    }
}
