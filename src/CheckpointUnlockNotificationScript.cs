/*
 * Shows a timed popup for an unlocked checkpoint: the zero-based index it receives becomes a stage
 * number, and the label fades and scales in, stays for three seconds, then fades out and is
 * hidden.
 */
using UnityEngine;
using System.Collections;

public class CheckpointUnlockNotificationScript : MonoBehaviour
{
    public GameObject notification;
    UILabel _thisLabel;

	// Use this for initialization
	void Start ()
    {
        _thisLabel = notification.GetComponent<UILabel>();
	}

    void OnShowUnlockNotification(int unlockedChechpoint)
    {
        StartCoroutine(howUnlockNotification(unlockedChechpoint));
    }

    IEnumerator howUnlockNotification(int unlockedChechpoint)
    {
        // Index 0 becomes Stage 1, index 2 becomes Stage 3.
        unlockedChechpoint++; //real number
        notification.SetActive(true);
        _thisLabel.text = "Stage " + unlockedChechpoint + "  Checkpoint Unlocked!";
        TweenAlpha.Begin(notification, 0.5f, 1);
        TweenScale.Begin(notification, 1, Vector3.one);
        
        yield return new WaitForSeconds(3);


        TweenAlpha.Begin(notification, 0.5f, -0.1f);
        yield return new WaitForSeconds(0.6f);
        notification.SetActive(false);
    }


}
