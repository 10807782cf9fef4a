/*
 * Tears down an object's visual and audio resources when it is destroyed. Start caches the child
 * Transforms once. Unless the application is quitting, OnDestroy walks that cache. For each entry
 * it clears textures and destroys materials, meshes and audio on the renderers, mesh filters,
 * audio sources and particle components it finds, and it disables NGUI sprites after dropping
 * their atlas and texture. After the last entry it destroys the object, optionally its parent, and
 * this component.
 */
using UnityEngine;

public class DestroyMeshAndMaterialScript : MonoBehaviour
{
	/// <summary>
	/// Filled once in Start, so children added later are never visited; entries destroyed in the
	/// meantime come back as null and are skipped.
	/// </summary>
	Transform[] allChildren;
	/// <summary>
	/// Set by OnApplicationQuit so that OnDestroy skips the cleanup while the scene is torn down on
	/// exit.
	/// </summary>
	bool isShuttingDown = false;
	public bool isBGM;
	public bool destroyParent;


	// Use this for initialization
	void Start () {
		GetMeshAndMaterial ();
	}
	
	void OnDestroy()
	{
		if (isShuttingDown == false) {
			DetroyMeshAndMaterial ();
			Destroy(gameObject.rigidbody);
			Destroy(gameObject.collider);
			Destroy(gameObject.animation);
		}
	}
	
	void GetMeshAndMaterial()
	{
		// Includes this object's own Transform as well as those of its descendants.
		allChildren = gameObject.GetComponentsInChildren<Transform> ();
	}
	
	void DetroyMeshAndMaterial()
	{
		// The loop runs one step past the array. Indices 0 to Length-1 clean entries, and the
		// final pass with i == Length takes the else branch, so with 3 cached transforms it runs 4
		// times.
		for(int i =0; i<allChildren.Length+1; i++)
		{
			if(i <allChildren.Length)
			{
				if(allChildren[i] != null)
				{
					if(((Transform)allChildren[i]).GetComponent(typeof(MeshRenderer)))
					{
						// The main texture reference is cleared before the material is destroyed;
						// skinned meshes and particle systems below follow the same pattern.
						if(((Transform)allChildren[i]).GetComponent(typeof(MeshRenderer)).renderer.material.mainTexture)
						{
							((MeshRenderer)((Transform)allChildren[i]).GetComponent<MeshRenderer>()).renderer.material.mainTexture = null;
						}
						
						DestroyImmediate(((MeshRenderer)((Transform)allChildren[i]).GetComponent<MeshRenderer>()).renderer.material, true);
	
					}
	
					if(((Transform)allChildren[i]).GetComponent(typeof(SkinnedMeshRenderer)))
					{
						if(((Transform)allChildren[i]).GetComponent(typeof(SkinnedMeshRenderer)).renderer.material.mainTexture)
						{
							((SkinnedMeshRenderer)((Transform)allChildren[i]).GetComponent<SkinnedMeshRenderer>()).renderer.material.mainTexture = null;
						}
						
						DestroyImmediate(((SkinnedMeshRenderer)((Transform)allChildren[i]).GetComponent<SkinnedMeshRenderer>()).renderer.material, true);
						((Transform)allChildren[i]).GetComponent<SkinnedMeshRenderer>().sharedMesh = null;
	
					}
					
					if(((Transform)allChildren[i]).GetComponent(typeof(MeshFilter)))
					{
						DestroyImmediate(((Transform)allChildren[i]).GetComponent<MeshFilter>().mesh, true);
					}
	
					// Each source is stopped first so nothing keeps playing while its component is
					// removed.
					if(((Transform)allChildren[i]).GetComponent(typeof(AudioSource)))
					{
						((AudioSource)((Transform)allChildren[i]).GetComponent<AudioSource>()).audio.Stop();
						
						// Background music is removed with the deferred Destroy, every other
						// source at once with DestroyImmediate.
						if(isBGM == true)
						{
							Destroy(((AudioSource)((Transform)allChildren[i]).GetComponent<AudioSource>()).audio);
						}
						else
						{
							DestroyImmediate(((AudioSource)((Transform)allChildren[i]).GetComponent<AudioSource>()).audio, true);
						}
						
					}
					
					if(((Transform)allChildren[i]).GetComponent(typeof(ParticleRenderer)))
					{
						DestroyImmediate(((ParticleRenderer)((Transform)allChildren[i]).GetComponent<ParticleRenderer>()).renderer.material, true);
	
					}
					
					if(((Transform)allChildren[i]).GetComponent(typeof(ParticleSystem)))
					{
						if(((Transform)allChildren[i]).GetComponent(typeof(ParticleSystem)).renderer.material.mainTexture)
						{
							((ParticleSystem)((Transform)allChildren[i]).GetComponent<ParticleSystem>()).renderer.material.mainTexture = null;
						}
						
						DestroyImmediate(((ParticleSystem)((Transform)allChildren[i]).GetComponent<ParticleSystem>()).renderer.material, true);
	
					}
					
					if(((Transform)allChildren[i]).GetComponent(typeof(ParticleSystemRenderer)))
					{
						if(((Transform)allChildren[i]).GetComponent(typeof(ParticleSystemRenderer)).renderer.material.mainTexture)
						{
							((ParticleSystemRenderer)((Transform)allChildren[i]).GetComponent<ParticleSystemRenderer>()).renderer.material.mainTexture = null;
						}
						
						if(((Transform)allChildren[i]).GetComponent(typeof(ParticleSystemRenderer)).renderer.material)
						{
							DestroyImmediate(((ParticleSystemRenderer)((Transform)allChildren[i]).GetComponent<ParticleSystemRenderer>()).renderer.material.mainTexture, true);
							DestroyImmediate(((ParticleSystemRenderer)((Transform)allChildren[i]).GetComponent<ParticleSystemRenderer>()).renderer.material, true);
						}
						
						((Transform)allChildren[i]).GetComponent<ParticleSystemRenderer>().mesh = null;
	
					}
	
	            	// NGUI sprites are not destroyed: their atlas and texture references are
	            	// dropped and the sprite is disabled.
	            	if( ((Transform)allChildren[i]).GetComponent(typeof (UISprite))){
						if(((Transform)allChildren[i]).GetComponent<UISprite>().atlas)
						{
							((Transform)allChildren[i]).GetComponent<UISprite>().atlas = null;
						}
	
						if(((Transform)allChildren[i]).GetComponent<UISprite>().mainTexture)
						{
							((Transform)allChildren[i]).GetComponent<UISprite>().mainTexture = null;
						}
	
						((UISprite)((Transform)allChildren[i]).GetComponent<UISprite>()).enabled = false;
					}
				}
			}
			else
			{
				// Reached once, on the extra pass after every cached entry has been processed.
				Destroy(gameObject);

				if(destroyParent == true && gameObject.transform.parent != null)
				{
					Destroy(gameObject.transform.parent.gameObject);
				}

				Destroy(this);

			}
		}

	}

	void OnApplicationQuit(){
		isShuttingDown = true;
	}
	
}
