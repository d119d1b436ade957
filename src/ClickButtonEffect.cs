/*
 * Gives a clicked GameObject press feedback through iTween: pressing shrinks it and tints it grey,
 * then punches its scale once the shrink ends, and releasing tweens it back to the resting scale
 * and white. The scale captured in Awake is the shared state that every handler restores to.
 */
using UnityEngine;

public class ClickButtonEffect : MonoBehaviour {
    Vector3 orgScale = Vector3.zero;

    void Awake()
    {
        // Captured once, before any tween runs, so later handlers restore the true resting size
        // rather than a mid-tween one.
        orgScale = this.transform.localScale;
    }

    void OnMouseDown()
    {
        // Stopping tweens and resetting scale first keeps repeated presses from compounding: a
        // resting scale of (1,1,1) always targets (0.9,0.9,0.9).
        iTween.Stop(this.gameObject);
        transform.localScale = orgScale;
        iTween.ScaleTo(this.gameObject, iTween.Hash("scale", this.gameObject.transform.localScale * 0.9f,
                                        "time", 0.3f,
                                        "easeType", iTween.EaseType.easeOutBack,
                                        "onComplete", "onCompleteTween",
                                        "oncompletetarget", this.gameObject));

        iTween.ColorTo(this.gameObject, iTween.Hash("color", Color.grey, "time", 0.2f));
    }

    /// <summary>
    /// iTween invokes this by name, so the onComplete string must match it.
    /// </summary>
    void onCompleteTween()
    {
        iTween.PunchScale(this.gameObject, iTween.Hash("x", 0.25, "y", 0.25, "time", 0.5f, "easetype", "easeoutback"));
    }

    void OnMouseUp()
    {
        iTween.ScaleTo(this.gameObject, iTween.Hash("scale", orgScale,
                                        "time", 0.3f,
                                        "easeType", iTween.EaseType.easeInOutBack));

        iTween.ColorTo(this.gameObject, iTween.Hash("color", Color.white, "time", 0.3f));
    }

    void OnMouseUpAsButton()
    {
        // Stops running tweens first, which also cancels a pending punch, before easing back to
        // rest.
        iTween.Stop(this.gameObject);
        iTween.ScaleTo(this.gameObject, iTween.Hash("scale", orgScale,
                                        "time", 0.3f,
                                        "easeType", iTween.EaseType.easeInOutBack));

        iTween.ColorTo(this.gameObject, iTween.Hash("color", Color.white, "time", 0.3f));
    }

}
