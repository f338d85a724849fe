/*
 * Counts batteries one at a time; Start claims the static _instance only while it is null.
 */
using UnityEngine;

public class FPH_BatteryManager : MonoBehaviour
{
    public static FPH_BatteryManager _instance;
    public int batteries;
    void Start()
    {
        if (_instance == null)
        {
            _instance = this;
        }
    }
    public void batteryincrement()
    {
        batteries = batteries + 1;
    }
}
