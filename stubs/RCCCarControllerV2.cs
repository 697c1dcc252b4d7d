// Stand-in for the third-party car controller (not rebuilt): MissionFail stops the car's control by
// disabling the controller.
using UnityEngine;

public class RCCCarControllerV2 : MonoBehaviour
{
    public void MissionFail() { enabled = false; }
}
