using System;

/// <summary>
/// Marks a property whose changes are raised through PropertyChanged.
/// </summary>
[AttributeUsage(AttributeTargets.Property)]
public class BindableAttribute : Attribute
{
}
