/*
 * An empty script whose component marks an object as a balloon.
 */
using UnityEngine;

public class SJBalloon : MonoBehaviour
{
}
