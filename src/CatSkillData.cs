[System.Serializable]
public class CatSkillData {
	//技能類型字典
	public int skillId;
	public string description;
	
	//skillType:1 清除若干個一般方塊
	//skillType:2 清除最底橫列
	//skillType:3 清除左右垂直
	//skillType:4 清除若干個斑紋方塊
	//skillType:5 清除盤面上大部分的方塊
	//skillType:6 清除盤面上大部分斑紋色塊
	//skillType:7 清除盤面上大部分一般色塊
	//skillType:8 轉換若干個色塊
	public int type;
	/// <summary>
	/// Cat colour needed; activeNumber is the number of turns before the skill triggers.
	/// </summary>
	public int activeColor;		//屬性
	public int activeNumber;		//發動論式
	
	public int skillValue1;		//不同的技能有不同的參數
	public int skillValue2;
	public int skillValue3;
}
