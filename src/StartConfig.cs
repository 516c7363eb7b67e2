/// <summary>
/// Pairs a mount switch with a balloon, as SJSceneConfig's start entries.
/// </summary>
[System.Serializable]
public class StartConfig
{
    public MountSwitch mount;
    public SJBalloon ballon;
}
