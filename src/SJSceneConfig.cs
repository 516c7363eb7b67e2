/*
 * At Start, mounts each configured balloon on its configured switch, so a level can begin with
 * balloons already placed.
 */
using UnityEngine;

public class SJSceneConfig : MonoBehaviour
{
    //场景配置工具
    [SerializeField] private StartConfig[] mountConfigs;
    private void Start()
    {
        if (mountConfigs.Length > 0)
        {
            for (int i = 0; i < mountConfigs.Length; i++)
            {
               mountConfigs[i].mount.MountBalloon(mountConfigs[i].ballon);
            }
        }
    }
}
