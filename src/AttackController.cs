/// <summary>
/// Attack controller an AI action or task keeps a reference to; it carries no state of its own.
/// </summary>
public sealed class AttackController
{
}
