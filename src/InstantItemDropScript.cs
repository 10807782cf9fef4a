using UnityEngine;

/// <summary>
/// 즉발성 아이템을 떨어트리기 위한 클래스
/// </summary>
public class InstantItemDropScript : MonoBehaviour {

	private GameObject gameMaster;

	private InstantItemPropertyScript _iis;

	private AIControlScript _acs;

	public float powerForShooting = 8;

	private GameObject[] instantItems;

	private int direction;

	/// <summary>  x축 파워의 최소값 </summary>
	public float minXAxisForShoot = -0.5f;
	
	/// <summary> x축 파워의 최대값 </summary>
	public float maxXAxisForShoot = -0.1f;
	
	/// <summary> y축 파워의 최소값 </summary>
	public float minYAxisForShoot = 1f; 
	
	/// <summary> y축 파워의 최대값 </summary>
	public float maxYAxisForShoot = 2f;
		
	private void Start () {
		gameMaster = GameObject.Find("GameMaster");
		_iis = gameMaster.GetComponent<InstantItemPropertyScript>();
		// The newly created array is replaced on the next line, so both scripts share the same
		// prefab array.
		instantItems = new GameObject[_iis.instantItems.Length];
		instantItems = _iis.instantItems;

		_acs = gameObject.GetComponent<AIControlScript>();
	}//end Start
	
	/// <summary>
	/// Asks the GameMaster to roll the drops for this monster. Each hit comes back to this object
	/// as a DropInstantItem message.
	/// </summary>
	private void SendOrderOfInstantItem(){
		gameMaster.SendMessage("GetOrderOfInstantItem", transform, SendMessageOptions.DontRequireReceiver);	//매개변수 함께
	}//enhd SendOrderOfInstantItem


	private void DropInstantItem(int kind){
		// 아이템 생성
		GameObject _InstantItem;
		// kind is the column index sent by the property script (0, 1 or 2). It must be a valid
		// index into the prefab array.
		_InstantItem = (GameObject) Instantiate(instantItems[kind], transform.position + new Vector3(0, 0.7f, 0), Quaternion.identity);
		
		if(_acs.rotateR)//몬스터가 우측을 바라보고 있으면
			direction = 1;//파워 방향도 우측으로 외력 가함
		else
			direction = -1;//파워 방향도 좌측으로 외력 가함

		// 던져줄 방향과 파워		
		Vector3 _powerDir = new Vector3(Random.Range(minXAxisForShoot * direction, maxXAxisForShoot * direction), Random.Range(minYAxisForShoot, maxYAxisForShoot), 0); 
		
		// 던진 뒤 사용할 벡터 초기화
		Vector3 _instantItemPower = _InstantItem.transform.localRotation * _powerDir * powerForShooting;
		
		// 외력 가함
		_InstantItem.rigidbody.velocity += _instantItemPower;
	}//end DropInstandItem
	
}//end Class
