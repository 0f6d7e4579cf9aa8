/*
 * Warns of an approaching object by playing a sound once and blinking child markers. Start
 * collects the renderers of direct children named Exclamation. Each Update waits until the
 * selected plane can be found by tag and lazily resets per-activation state. It then plays the
 * warning once distance divided by the plane's speed falls below 1.3, and blinks the markers while
 * the object is farther than 100 units. OnDisable clears the initialized flag, so a reused object
 * restarts its sound and blink state on its next active frame.
 */
using UnityEngine;
using System.Collections.Generic;

public class KamikazeHandler : MonoBehaviour
{
    private bool initialized;

    private Transform planeObjTrans;
    private Transform kamikazeTrans;
    private List<Renderer> exclamations = new List<Renderer>();
    private PlaneMover planeMover;
    private AudioManager audioManager;
    private bool audioPlayed;
    private float blinkTimer;
    private bool blink;

    // Use this for initialization
    void Start()
    {
        kamikazeTrans = transform;

        int childCount = kamikazeTrans.childCount;
        for (int i = 0; i < childCount; i++)
        {
            Transform child = kamikazeTrans.GetChild(i);
            if (child.gameObject.name == "Exclamation")
            {
                exclamations.Add(child.renderer);
            }
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (IsPlaneAvailable() == false)
        {
            return;
        }

        if (initialized == false)
        {
            Initialize();
        }

        float planeToKamikazeDistance = Vector3.Distance(planeObjTrans.position, kamikazeTrans.position);
        // Example: at speed 40, a distance of 50 gives 1.25 and plays, while 52 gives exactly 1.3
        // and waits. With speed 0 the float division yields infinity, so nothing plays.
        if (audioPlayed == false && planeToKamikazeDistance / planeMover.speed < 1.3f)
        {
            if (audioManager != null)
            {
                audioManager.KamikazePlay();
                audioPlayed = true;
            }
        }

        if (planeToKamikazeDistance > 100.0f)
        {
            blinkTimer += Time.deltaTime;
            // Toggles only after more than 0.2 s, and resetting to 0 drops the overshoot, so each
            // phase lasts at least 0.2 s. Within 100 units the markers stay hidden.
            if (blinkTimer > 0.2f)
            {
                blink = !blink;
                blinkTimer = 0.0f;
            }
        }
        else
        {
            blink = false;
        }

        foreach (Renderer renderer in exclamations)
        {
            renderer.enabled = blink;
        }
    }

    void OnDisable()
    {
        initialized = false;
    }

    void Initialize()
    {
        initialized = true;

        audioPlayed = false;
        blinkTimer = 0.0f;
        blink = false;

        if (null == audioManager)
        {
            audioManager = GameObject.Find("Audio Manager").GetComponent(typeof(AudioManager)) as AudioManager;
        }
    }

    bool IsPlaneAvailable()
    {
        if (planeObjTrans == null)
        {
            GameObject planeObj = GameObject.FindGameObjectWithTag("Plane" + Globals.selectedPlane.index);
            if (planeObj == null)
            {
                return false;
            }

            planeMover = planeObj.GetComponent(typeof(PlaneMover)) as PlaneMover;
            planeObjTrans = planeObj.transform;
            return true;
        }

        return true;
    }
}
