using System;

/// <summary>
/// Exposes method to Analytics.
/// </summary>
[AttributeUsage(AttributeTargets.Method, Inherited = false)]
public class ExposedToAnalyticsAttribute : Attribute
{
}
