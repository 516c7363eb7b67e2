/// <summary>
/// Two states, Idle and Moving, naming a responder's motion.
/// </summary>
public enum ResponderState
{
    Idle,
    Moving
}
