/*
 * Keeps a swingEffect flag that is true only while its owner attacks. The state comes from
 * CharacterControlScript for the player, or from AIControlScript when isAI is set. SwordEffectOn
 * raises the flag only in an attack state, SwordEffectOff clears it, and Update drops it once the
 * attack state ends.
 */
using UnityEngine;

public class EffectControlScript : MonoBehaviour {
	
	CharacterControlScript characterControl;
	AIControlScript _acs;
	
	public bool swingEffect;
	public bool isAI;


	// Use this for initialization
	void Start () {
		// Only the component matching isAI is fetched; the other stays null and is never read.
		if(isAI == false)
		{
			characterControl = gameObject.GetComponent<CharacterControlScript>();
		}
		else
		{
			_acs = gameObject.GetComponent<AIControlScript>();
		}
	}
	
	// Update is called once per frame
	void Update () {
			
		// swingEffect is cleared every frame outside Attacking, and for the player outside
		// SmashAttack too.
		if(isAI == false)
		{
			if(characterControl._followingState != CharacterControlScript.State.Attacking
				&& characterControl._followingState != CharacterControlScript.State.SmashAttack)
			{
				swingEffect = false;
			}
		}
		else
		{
			if(_acs._aiState != AIControlScript.AIState.Attacking)
			{
				swingEffect = false;
			}
		}
	}
	
	void SwordEffectOn()
	{
		if(isAI == false)
		{
			// For the player both normal and smash attacks count; the AI has only Attacking.
			if(characterControl._followingState == CharacterControlScript.State.Attacking)
			{
				swingEffect = true;
			}
			else if(characterControl._followingState == CharacterControlScript.State.SmashAttack)
			{
				swingEffect = true;
			}
			else
			{
				swingEffect = false;
			}
		}
		else
		{
			if(_acs._aiState == AIControlScript.AIState.Attacking)
			{
				swingEffect = true;
			}
			else
			{
				swingEffect = false;
			}
		}
	}
	
	void SwordEffectOff()
	{
		swingEffect = false;
	}
}
