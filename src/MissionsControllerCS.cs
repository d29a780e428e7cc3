/*
 * An empty component that SceneBuilder attaches to the player.
 */
using UnityEngine;

public class MissionsControllerCS : MonoBehaviour
{
}
