/// <summary>
/// Single or Double output, paired with a responder by Transmit.
/// </summary>
public enum OutputType
{
    Single,
    Double
}

[System.Serializable]
public class Transmit
{
    public Responder responder;
    public OutputType outputType;
}
