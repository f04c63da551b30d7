/*
 * On start, logs the graphics device version, then warms up all shaders unless that version string
 * contains "1.1".
 */
using UnityEngine;

public class PerformanceImprover : MonoBehaviour 
{
    void Start () 
    {
        WarmUp();
    }

    private void WarmUp()
    {
        Debug.Log("\n" + SystemInfo.graphicsDeviceVersion);
        if (SystemInfo.graphicsDeviceVersion.Contains("1.1"))
            return;
        
        Shader.WarmupAllShaders();
    }
}
