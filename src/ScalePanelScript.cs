/*
 * Each frame, enlarges and brightens this panel while the stage draggable panel is scrolled onto
 * it; otherwise it restores its size and dims it.
 */
using UnityEngine;

public class ScalePanelScript : MonoBehaviour {

    private SnappingDraggablePanelScript sdp;
    
	// Use this for initialization
	void Start () {
        GameObject sDP = GameObject.Find("StageDraggablePanel");
        sdp = sDP.GetComponent<SnappingDraggablePanelScript>();
    }
	
	// Update is called once per frame
	void Update () {
        Scale();
	}

    private void Scale()
    {
        // Matches when the dragged panel's x lies strictly within half a collider width of this
        // panel's negated x; e.g. this panel at 200 with width 100 gives -250 to -150.
        if (sdp.transform.localPosition.x < transform.localPosition.x * -1f + (sdp.colliderWidthOfDraggablePanel / 2f))
        {
            if (sdp.transform.localPosition.x > transform.localPosition.x * -1f - (sdp.colliderWidthOfDraggablePanel / 2f))
            {
                TweenScale.Begin(gameObject, 0.2f, new Vector3(1.1f, 1.1f, 1f));
                TweenAlpha.Begin(gameObject, 0.1f, 1f);
                return;
            }
        }

        TweenScale.Begin(gameObject, 0.2f, new Vector3(1f, 1f, 1f));
        TweenAlpha.Begin(gameObject, 0.1f, 0.5f);
    }
}
