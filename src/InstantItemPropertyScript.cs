using System.Collections;
using System.IO;
using UnityEngine;

/// <summary>
/// InstantItem 각각의 속성 정보들을 담는 클래스
/// </summary>
public class InstantItemPropertyScript : MonoBehaviour {

	public TextAsset instantItemsTXT; //(.txt)csv파일을 로딩하기 위한 텍스트에셋
	private StringReader sr; //읽기용
	private int currentLv;	//현재 레벨에 해당하는 드랍률을 참조하기 위함

	///<summary> 즉발성 아이템 Prefab을 담을 배열 </summary>
	public GameObject[] instantItems;

	///<summary> 	스테이지 마다 회복 물약 드랍률 값을 담을 배열 </summary>
	public int[] probOfHealingPotionInEachStage;

	///<summary> 	스테이지 마다 쿨타임 감소 물약 드랍률 값을 담을 배열 </summary>
	public int[] probOfDecreasingCoolTimePotionInEachStage;

	///<summary> 	스테이지 마다 지뢰 설치 물약 드랍률 값을 담을 배열 </summary>
	public int[] probOfMakingObstaclesPotionInEachStage;
	
	/// <summary>
	/// 조정할 값의 갯수(텍스트 에셋의 열의 총 갯수)
	/// </summary>
	public int numOfItem = 3; 

	private enum KindOfInstantItem : int{
		HealingPotion,
		DecreasingCoolTimePotion,
		MakingObstaclesPotion
	};

	private KindOfInstantItem _kindOfInstantItem;	

	private void Start () {
		currentLv = EncryptedPlayerPrefs.GetInt("currentLevel");
		
		StartCoroutine(LevelBalancerTXTParser (instantItemsTXT , numOfItem));
	}//end Start

	

	///<summary>
	///TXT문서를 파싱하는 코루틴
	///</summary>
	private IEnumerator LevelBalancerTXTParser(TextAsset txtName, int numOfColumn)
	{
		sr = new StringReader (txtName.text);
		string txtSrc = sr.ReadToEnd(); 

		// Empty lines, such as the one after a trailing newline, are left out.
		string[] aLine = txtSrc.Split(new char[] { '\n' }, System.StringSplitOptions.RemoveEmptyEntries); //줄 바꿈 없이 쭉 연결되어 있는 데이터를 다시 라인 별로 나눔

		// This runs to its first yield right away, so the arrays are sized to the line count
		// before they are filled below.
		StartCoroutine(InitProperties(aLine.Length));//txt파일 줄 #(드랍률 배열들의 크기를 설정하기 위함)
		
		// Each row is a stage and each column is an item. A row with more tab fields than
		// numOfColumn goes past the array bounds.
		string[,] values = new string[aLine.Length, numOfColumn]; //드랍률 값. 행: 스테이지 레벨, 열: 아이템 종류
		
		for (int i = 0; i < aLine.Length; ++i) { //aLine의 길이(공간 낭비 방지): aLine.Length
			for (int j = 0; j < aLine[i].Split(new char[] { '\t' }).Length; ++j) { //탭으로 구분하는 값 = Split(new char[] { '\t'}).Length
				values[i, j] = aLine[i].Split(new char[] { '\t' })[j]; 
			}
		}
		
		for (int i = 0; i < aLine.Length; ++i) { 
			// The inner loop only repeats the same three assignments. Each line needs at least
			// three tab-separated integers.
			for (int j = 0; j < aLine[i].Split(new char[] { '\t' }).Length; ++j) { 
				
				probOfHealingPotionInEachStage[i] = int.Parse(values[i, 0]);		
				probOfDecreasingCoolTimePotionInEachStage[i] = int.Parse(values[i, 1]);
				probOfMakingObstaclesPotionInEachStage[i] = int.Parse(values[i, 2]);			
				
			}
		}
		
		sr.Close();
		yield return 0;
	}//end LevelBalancerTXTParser (txt파일 불러 오기, txt파일 한줄 씩 끊어 읽기, 한 줄의 값을 쪼개기)


	private IEnumerator InitProperties(int numOfLevel){
		probOfHealingPotionInEachStage = new int[numOfLevel] ;		
		probOfDecreasingCoolTimePotionInEachStage = new int[numOfLevel];
		probOfMakingObstaclesPotionInEachStage = new int[numOfLevel];

		yield return 0;
	}//end InitProperties(txt파일 줄 만큼 배열재할당)
	
	/// <summary>
	/// 몬스터 킬 시 몬스터에게 자신이 어떤 즉발성 아이템을 가지고 있는지 메시지를 보내는 함수
	/// </summary>
	private void GetOrderOfInstantItem(Transform trans){
		// Levels past the last row use the last row's rates.
		if(currentLv > probOfHealingPotionInEachStage.Length - 1){
			currentLv = probOfHealingPotionInEachStage.Length - 1;
		}
		// The indices 0, 1 and 2 follow the column order and the prefab order. They differ from
		// the order of InstantItemScript.KindOfInstantItem.
		DecideDropping(probOfHealingPotionInEachStage[currentLv], trans, 0);	
		DecideDropping(probOfDecreasingCoolTimePotionInEachStage[currentLv], trans, 1);
		DecideDropping(probOfMakingObstaclesPotionInEachStage[currentLv], trans, 2);
	}//end GetOrderOfInstantItem

	/// <summary>
	/// 드랍률(0 ~ 10000)에 따라 해당 종류의 즉발성 아이템을 드롭할지 결정함
	/// </summary>
	private void DecideDropping(int prob,Transform trans, int itemKind){

		// Random.Range with ints excludes 10000, so a rate of 0 never drops and 10000 always does.
		int _randomDetector = Random.Range(0, 10000);
		if(prob > _randomDetector){
			trans.gameObject.SendMessage("DropInstantItem", itemKind, SendMessageOptions.DontRequireReceiver);
		}
	}//end DecideDropping




	private void OnDestroy(){
		instantItemsTXT = null;
		instantItems = null;
	}
}//end Class
