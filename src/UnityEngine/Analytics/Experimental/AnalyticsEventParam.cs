/*
 * Describes one serializable analytics event parameter: a name, a group id, a requirement level
 * and a ValueProperty that supplies its value. Serialization sets every field except the name,
 * which the constructor can also take, and callers read the fields through getters that trim or
 * delegate.
 */
namespace UnityEngine.Analytics.Experimental
{
    namespace Tracker
    {
        [System.Serializable]
        public class AnalyticsEventParam
        {
            public enum RequirementType
            {
                None,
                Required,
                Optional
            }

            [SerializeField] private RequirementType m_RequirementType;
            [SerializeField] private string m_GroupID;

            [SerializeField] private string m_Name;

            [SerializeField] private ValueProperty m_Value;

            public AnalyticsEventParam(string name = null, params System.Type[] validTypes)
            {
                m_Name = name;

                if (validTypes.Length > 0)
                {
                }
            }

            public RequirementType requirementType
            {
                get { return m_RequirementType; }
            }

            public string groupID
            {
                get { return m_GroupID; }
            }

            public ValueProperty valueProperty
            {
                get { return m_Value; }
            }

            public string name
            {
                // Surrounding whitespace is dropped on each read, so stored names may carry
                // padding; a name never set reads as null.
                get { return m_Name == null ? null : m_Name.Trim(); }
            }

            public object value
            {
                // Resolves through ValueProperty.propertyValue. A dynamic value is therefore read
                // live from its tracked member on every access and returned as a trimmed string.
                get { return m_Value.propertyValue; }
            }
        }
    }
}
