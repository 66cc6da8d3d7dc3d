using UnityEngine;

/// <summary>
/// Base of the board logic part gameLogic_Can; the board calls checkCanBlockCombine through it.
/// </summary>
[System.Serializable]
public class gameLogic : MonoBehaviour
{
	public virtual bool checkCanBlockCombine(int blockX, int blockY){
		return false;
	}

	public virtual void Main(){
	}
}
