using System;
using System.Reflection;


/// <summary>
/// Defines property metadata required for reflection.
/// </summary>
internal struct PropertyMetadata
{
    public MemberInfo Info;
    public bool IsField;
    public Type Type;
}
