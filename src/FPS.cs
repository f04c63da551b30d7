using UnityEngine;

// ReSharper disable once CheckNamespace
public class FPS : MonoBehaviour
{
    // Attach this to any object to get a frames/second readout in the corner of the screen.

    // How often should the number update?
    public float updateInterval = 0.5f;

    // Accumulation vars
    private float accum;

    // Frames counted.
    private int frames;
    private float timeleft;
    private string strFps;
    private Color color;

    private void Start()
    {
        // Without this the first interval would end on the first frame.
        timeleft = updateInterval;
    }

	/// <remarks>
	/// Atualizador do contador de FPS.
	/// </remarks>
    private void Update()
    {
        timeleft -= Time.deltaTime;
        // Adds each frame's rate scaled by timeScale, so a paused game, whose deltaTime is 0, reads
        // 0 FPS.
        accum += Time.deltaTime > 0 ? Time.timeScale/Time.deltaTime : 0;
        ++frames;

        // Interval ended - update GUI text and start new interval
        if (timeleft <= 0.0)
        {
            // total average
            var fps = accum/frames;
            // Frames of 0.1 s and 0.05 s give 10 and 20, averaging 15.00 FPS.
            strFps = string.Format("{0:F2} FPS", fps);
            if (fps < 10)
                color = Color.red;
            else if (fps < 30)
                color = Color.yellow;
            else
                color = Color.green;
            // reset vars
            timeleft = updateInterval;
            accum = 0.0F;
            frames = 0;
        }
    }

	/// <remarks>
	/// Desenha o contador de FPS na tela.
	/// </remarks>
    private void OnGUI()
    {
        // Before the first interval ends, strFps is null and the label shows nothing.
        GUI.color = color;
        GUI.Label(new Rect(10, 70, 100, 30), strFps);
    }
}
