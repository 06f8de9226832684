/*
 * Stores the device identifier and an empty user name on start; draws nothing.
 */
using UnityEngine;

public class ConnectLogin : MonoBehaviour
{
    string deviceunique;
    string username;

    void Start()
    {
        deviceunique = GameSystemInfo.DeviceUnique;
        username = string.Empty;
    }

    void OnGUI()
    {

    }
}
