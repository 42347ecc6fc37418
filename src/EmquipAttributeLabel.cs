using UnityEngine;

public class EmquipAttributeLabel : MonoBehaviour {

	public UILabel label;
	
	public int type = -1;
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	private void optimizeLabel(string text)
	{
		if(type == 1)
		{
			// Brackets become spaces so the input cannot carry markup that mixes with the tags
			// inserted below.
			string tempt = text.Replace("[" , " ").Replace("]" , " ");
			
			for(int i = 0 ; i < 10 ; i++)
			{
				string strTmp = i.ToString();
				// A character is wrapped only when its first occurrence is not at index 0, so "5
				// atk +5" leaves both fives uncoloured.
				if(tempt.Contains(strTmp) && tempt.IndexOf(strTmp) > 0)
				{
					tempt = tempt.Replace(strTmp, "[ffff00]"+ strTmp +"[-]");
				}
			}
			
			string strTmp1 = "V";
			if(tempt.Contains(strTmp1) && tempt.IndexOf(strTmp1) > 0)
			{
				tempt = tempt.Replace(strTmp1, "[ffff00]"+ strTmp1 +"[-]");
			}

			string strTmp2 = "I";
			if(tempt.Contains(strTmp2) && tempt.IndexOf(strTmp2) > 0)
			{
				tempt = tempt.Replace(strTmp2, "[ffff00]"+ strTmp2 +"[-]");
			}

			string strTmp3 = "P";
			if(tempt.Contains(strTmp3) && tempt.IndexOf(strTmp3) > 0)
			{
				tempt = tempt.Replace(strTmp3, "[ffff00]"+ strTmp3 +"[-]");
			}
			
			label.text = tempt;
		}
	}
}
