/*
 * Reads a value out of a serialized Unity object by walking a dotted member path with reflection,
 * and records the names of the types the value may have. Each path segment is tried first as a
 * public property and then as a public field of the current object's runtime type.
 */
using System;
using System.Reflection;

namespace UnityEngine.Analytics.Experimental
{
    namespace Tracker
    {
        [System.Serializable]
        public class TrackableField : TrackableProperty
        {
            [SerializeField] private string[] m_ValidTypeNames;
            [SerializeField] private string m_Type;
            [SerializeField] private string m_EnumType;

            public TrackableField(params System.Type[] validTypes)
            {
                if (validTypes == null || validTypes.Length == 0)
                    return;
                
                // Type names are kept as strings because Unity does not serialize System.Type.
                m_ValidTypeNames = new string[validTypes.Length];
                for (int i = 0, endI = validTypes.Length; i < endI;++i)
                {
                    m_ValidTypeNames[i] = validTypes[i].ToString();
                }
            }

            public object GetValue()
            {
                // With no target or no path, as on a freshly created field, the value reads as
                // null.
                if (m_Target == null || string.IsNullOrEmpty(m_Path))
                {
                    return null;
                }

                object rVal = m_Target;
                string[] parts = m_Path.Split('.');
                foreach (var part in parts)
                {
                    // A null step ends the path, so the whole path reads as null.
                    if (rVal == null)
                    {
                        return null;
                    }
                    try
                    {
                        // When the segment is not a property, GetProperty returns null and the
                        // call on it throws, which sends control to the field lookup.
                        var pinfo = rVal.GetType().GetProperty(part);
                        rVal = pinfo.GetValue(rVal, null);
                    }
                    catch
                    {
                        var finfo = rVal.GetType().GetField(part);
                        rVal = finfo.GetValue(rVal);
                    }
                }
                return rVal;
            }
        }
    }
}
