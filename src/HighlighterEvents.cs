/// <summary>
/// Highlighter event.
/// </summary>
public delegate void HighlightingEventHandler (bool state, bool zWrite);
