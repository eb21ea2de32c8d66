/// <summary>
/// Marker the obfuscator put on the classes and structs it processed; it declares nothing.
/// </summary>
public interface ObClassBase
{
}

/// <summary>
/// Marker the obfuscator put on types whose members it renamed; it declares nothing.
/// </summary>
public interface ObNPMemberBase
{
}
