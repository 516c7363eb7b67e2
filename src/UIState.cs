/// <summary>
/// Three UI states: Idle, Dragging and Moving.
/// </summary>
public enum UIState
{
    Idle,
    Dragging,
    Moving
}
