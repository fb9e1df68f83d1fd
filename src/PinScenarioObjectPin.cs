/*
 * Non-selectable scenario object pin that only switches between GoNormal with its labels at
 * detailed zoom and GoMini alone when zoomed out.
 */
using UnityEngine;

public class PinScenarioObjectPin : PinBase {

    /// <summary>
    /// PinBase has no normal or mini visuals, so this class declares its own.
    /// </summary>
    public GameObject GoNormal;
    public GameObject GoMini;

    public GameObject title;

    protected override void Awake()
    {
        base.Awake();

        // All visuals start hidden; Start then shows the look for the current zoom.
        GoNormal.SetActive(false);

        if (Title != null)
            Title.SetActive(false);

        if (Description != null)
            Description.SetActive(false);

        GoMini.SetActive(false);
    }

    protected override void Start()
    {

        // Does not call base.Start, so Main is not turned to the pin's angle here.
        if (zoomDetailed)
        {
            GoNormal.SetActive(true);

            if (Title != null)
                Title.SetActive(true);

            if (Description != null)
                Description.SetActive(true);

            GoMini.SetActive(false);
        }
        else
        {
            GoNormal.SetActive(false);

            if (Title != null)
                Title.SetActive(false);

            if (Description != null)
                Description.SetActive(false);

            GoMini.SetActive(true);
        }
    }

    protected override void Update()
    {
        // Refreshes zoomDetailed from the camera size before the look is reapplied, every frame.
        base.Update();

        if (zoomDetailed)
        {
            GoNormal.SetActive(true);

            if (Title != null)
                Title.SetActive(true);

            if (Description != null)
                Description.SetActive(true);

            GoMini.SetActive(false);
        }
        else
        {
            GoNormal.SetActive(false);

            if (Title != null)
                Title.SetActive(false);

            if (Description != null)
                Description.SetActive(false);

            GoMini.SetActive(true);
        }

    }
	
}
