using UnityEngine;

/// <summary>
/// 즉발성 아이템(즉시 적용형 아이템) 스크립트
/// </summary>
public class InstantItemScript : MonoBehaviour {

	/// <summary>
	/// 즉발형 아이템의 종류
	/// </summary>
	public enum KindOfInstantItem : int{
		Healing,
		MakingObstacles,
		DecreasingCoolTime
	};

	private Rigidbody _rigidbody;

	private Transform target; //코인 계수기 위치
	
	public float snapDistance = 1.2f;
	
	public float snapForce = 1f;
	
	private bool allowToSnap;
	
	public Vector3 offSet;	//코인 계수기 오프셋
	
	public float powerOfBounce = 7;//바운스 세기 조절

	public KindOfInstantItem _kindOfIstantItem; // 즉발형 아이템의 종류


	public int maxBounceCount = 3;
	private int bounceCount;
	
	private bool peakedHighest;	
	
	private InGameProceduleScript _igps;
	
	private void Start () {
		_rigidbody = gameObject.GetComponent<Rigidbody>();
		
		GameObject targetObj = GameObject.FindWithTag ("CoinCatcher");
		target = targetObj.GetComponent<Transform> ();
		_igps = GameObject.Find("GameMaster").GetComponent<InGameProceduleScript>();
	}//end Start
	
	
	/// <summary>
	/// Adds 0.4 times gravity on top of the usual gravity, so the item falls at 1.4 times the
	/// normal rate.
	/// </summary>
	private void FixedUpdate () { //중력 가속도의 1.4배
		_rigidbody.AddForce (Physics.gravity * 1.4f * _rigidbody.mass);
	}//end FixedUpdate
	
	private void Update(){
		// The item first rises. Once its upward speed reaches zero, it starts homing on the
		// CoinCatcher target.
		if(!peakedHighest)
			PeakHighest();
		else
			SnapToTarget ();		
	}//end Update
	
	/// <summary>
	/// 코인 날아오르는 높이 체크
	/// </summary>
	private void PeakHighest(){
		if(_rigidbody.velocity.y <= 0)
			peakedHighest = true; //y속도(중력 가속도)가 0 이하로 내려가면 추적함
	}//end PeakHighest
	
	
	
	/// <summary>
	/// 리지드 바디에는 텀블링 기능이 있어 애니메이션 대체 및 바로 바운스 시킴
	/// </summary>
	private void Bounce(){
		++bounceCount;
		
		Vector3 _force = transform.rotation * Vector3.up * powerOfBounce;//업으로하면 상단으로 바운스 시킴
		_rigidbody.velocity += _force;
		
		// Each bounce is weaker than the last. With a start of 7, the bounces go 7, 4.55 and about
		// 2.96.
		powerOfBounce *= 0.65f; // power감소 적용률
	}//end Bounce
	
	
	/// <summary>
	/// 지정적 위치에 있는 타겟(코인 계수기)쪽으로 파워 적용
	/// </summary>
	private void SnapToTarget(){
		float _Xdistance = Vector3.Distance(transform.position, target.position + offSet); //날라가는 아이템과 타겟 사이의 거리		
		
		// Once the item is within snapDistance, the pull is applied every frame from then on, even
		// if it moves back out of range.
		if(allowToSnap){
			// The offset is added to the direction, so the pull gets stronger the farther away the
			// item is.
			Vector3 _directionPower = (transform.rotation * (target.position - transform.position + offSet) * snapForce); //타겟 방향으로 가하는 힘
			_rigidbody.velocity += _directionPower;			
		}else if(_Xdistance <= snapDistance){ //타겟과의 거리가 타겟추적 지점보다 가까우면
			allowToSnap = true;
		}
	}//end SnapToTarget 추적기능 숨김
	
	private void OnCollisionEnter(Collision col){
		
		if(col.gameObject.tag == "Player"){
			if(_kindOfIstantItem == KindOfInstantItem.Healing){
				// In a protecting mission the healing goes to the client character. Otherwise it
				// goes to the player who touched the item.
				GameObject _nachoko = GameObject.FindGameObjectWithTag("ClientCharacter");
				if(_nachoko != null){
				_nachoko.gameObject.SendMessage("Heal", SendMessageOptions.DontRequireReceiver);
				_nachoko.gameObject.SendMessage("HealMessage", SendMessageOptions.DontRequireReceiver);
				}else{
					col.gameObject.SendMessage("Heal", SendMessageOptions.DontRequireReceiver);
				}
				
				Destroy(gameObject);
			}else if(_kindOfIstantItem == KindOfInstantItem.MakingObstacles){
				// The obstacle effect always happens on the player. The client character only gets
				// the message and the visual effect.
				if(GameObject.FindGameObjectWithTag("ClientCharacter") != null){
					col.gameObject.SendMessage("MakeObstacles", SendMessageOptions.DontRequireReceiver);
					GameObject.FindGameObjectWithTag("ClientCharacter").gameObject.SendMessage("MakeObstacleMessage", SendMessageOptions.DontRequireReceiver);
					GameObject.FindGameObjectWithTag("ClientCharacter").gameObject.SendMessage("ShowTakeEffect", SendMessageOptions.DontRequireReceiver);
				}else{
					col.gameObject.SendMessage("MakeObstacles", SendMessageOptions.DontRequireReceiver);
				}
				Destroy(gameObject);
			}else if(_kindOfIstantItem == KindOfInstantItem.DecreasingCoolTime){
				col.gameObject.SendMessage("DecreaseCoolTime", SendMessageOptions.DontRequireReceiver);
				Destroy(gameObject);
			}else{
				Debug.Log("Unexpected item kind");
			}
		}//end Player tag

		if(col.gameObject.tag == "Terrain"){
			// The item bounces maxBounceCount times, 3 with the default.
			if(bounceCount < maxBounceCount){//현재 바운스 적용 횟수가 최대값보다 낮으면
				Bounce();//바운스 1회 적용	
			}		
		}
		
	}//end OnCollisionEnter

	
	private void OnDestroy(){
		_igps = null;
		_rigidbody = null;
		
		Destroy(gameObject.rigidbody);
		Destroy(gameObject.collider);
		Destroy(gameObject.animation);
		Destroy(gameObject);
		Destroy(this);
	}//end OnDestroy
}//end Class
