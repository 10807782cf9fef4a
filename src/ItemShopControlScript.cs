/*
 * Fades the item shop panels and resets the item list's scroll position and clip range when the
 * panel is shown. It also plays a level-up particle effect and sound. The sound source sits in
 * static fields, so LevelUpSFX can be called without an instance once Start has created it.
 */
using UnityEngine;

// manage Item shop panel: fade in/out
public class ItemShopControlScript : MonoBehaviour
{
	public GameObject	_panelOfItemFadeIn;
	public GameObject	_panelOfItemList;
	public GameObject   lvUpEff;

	public AudioClip	lvUpSound;
	public static AudioClip	s_lvUpSound;
	static AudioSource 		lvUpSource;

	Vector4				clippingRage	=	new Vector4(0f, -6f, 400f, 350f);

	
	void Start ()
	{
		s_lvUpSound	=	lvUpSound;
		lvUpSource	=	CreateAudioSource(s_lvUpSound);
	}
	
	void SetAlphaAsZero ()
	{		
		// A zero duration with a target below 0 hides both panels at once.
		TweenAlpha.Begin(_panelOfItemFadeIn, 0, -0.1f);
		TweenAlpha.Begin(_panelOfItemList, 0, -0.1f);
	}

	void SetAlphaAsDestination ()
	{
		TweenAlpha.Begin(_panelOfItemFadeIn, 0.2f, 0.3f);
		TweenAlpha.Begin(_panelOfItemList, 0.3f, 1.1f);
	}

	public void MakeLevelUpEff(Transform trans)
	{
		// Position is set before parenting; Unity keeps the world position when the parent
		// changes, so the effect stays 0.1 above the target.
		lvUpEff.transform.position		=	trans.position + new Vector3(0, 0.1f, 0);
		lvUpEff.transform.parent		=	trans;
		lvUpEff.SetActive(true);
		lvUpEff.GetComponent<ParticleSystem>().Play();
		
		LevelUpSFX();
	}

	public static void LevelUpSFX()
	{		
        lvUpSource.audio.volume = 1f;
        lvUpSource.audio.PlayOneShot(s_lvUpSound);
    }
    
    AudioSource CreateAudioSource(AudioClip clip)
    {    	
        var name				=	   clip.name;
        var audioObject			=	   new GameObject(name);

        audioObject.transform.parent		=	this.transform;
        audioObject.transform.localPosition	=	Vector3.zero;
        audioObject.transform.localRotation	=	Quaternion.identity;

        audioObject.AddComponent <AudioSource>();
        audioObject.audio.clip				=	clip;

        audioObject.audio.rolloffMode	=	AudioRolloffMode.Linear;
        audioObject.audio.loop 			=	false;
        // Created silent; LevelUpSFX raises the volume to 1 before each PlayOneShot.
        audioObject.audio.volume 		=	0.0f;
        audioObject.audio.playOnAwake 	=	false;

        return audioObject.audio;
    }    
    
    void OnEnable ()
    {
    	this._panelOfItemList.transform.localPosition	=	Vector3.zero;
    	
    	// NGUI's clipRange holds the clip centre in x,y and its size in z,w.
    	this._panelOfItemList.GetComponent <UIPanel>().clipRange	=	clippingRage;
    	this._panelOfItemList.GetComponent <UIPanel>().Refresh();
	}
    
    void OnDisable ()
    {       	
    	if(this._panelOfItemList.GetComponent <SpringPanel>())
    	{
    		// Stops any spring scroll still running, so it cannot pull the list away from the
    		// position OnEnable resets.
    		this._panelOfItemList.GetComponent <SpringPanel>().enabled	=	false;
    	}
    }
}
