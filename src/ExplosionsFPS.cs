using UnityEngine;

public class ExplosionsFPS : MonoBehaviour
{
    /// <summary>
    /// Starts at zero, so the first frame closes an interval and the label shows 1 for the first
    /// second.
    /// </summary>
    float timeleft; // Left time for current interval
    float fps;
    int frames;
    readonly GUIStyle guiStyleHeader = new GUIStyle();

    // Awake is called when the script is being loaded
    void Awake()
    {
        //style of the fps
        guiStyleHeader.fontSize = 14;
        guiStyleHeader.normal.textColor = new Color(1, 1, 1);
    }

    // OnGUI is called multiple times per frame - draw the gui
    private   void OnGUI()
    {
        GUI.Label(new Rect(0, 0, 30, 30), "FPS: " + (int)fps, guiStyleHeader);
    }

    // Update is called once per frame - update variables
    private void Update()
    {
        timeleft -= Time.deltaTime;
        frames++;

        // Interval ended - update GUI text and start new interval
        if (timeleft <= 0.0)
        {
            // The frame count over roughly one second is the rate; e.g. 58 frames in the interval
            // shows 58.
            fps = frames;
            timeleft = 1.0f;
            frames = 0;
        }
    }
}
