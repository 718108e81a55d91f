using System;

// Marks a field the inspector shows but does not let you edit.
[AttributeUsage(AttributeTargets.Field)]
public class ReadOnlyAttribute : Attribute
{
}
