/*
 * Shows the saved money on a text, with dots between groups of three digits.
 */
using UnityEngine;
using UnityEngine.UI;

public class SetUiText : MonoBehaviour {
	public Text txt;

	public void SetUi() {
		int money = PlayerPrefs.GetInt("money");
		txt.text = string.Empty+SetIntText(money);
	}
	/// <summary>
	/// Examples: 1234567 gives "1.234.567", 5007 gives "5.007" and 42 gives "42"; the digits after
	/// each dot are cut from the decimal string, so inner zeros are kept.
	/// </summary>
	string SetIntText(int num){
		string txts = string.Empty;
		string txtn = string.Empty+num;
		int num1 = (num/1000000);
		int num2 = (num%1000000)/1000;
		int num3 = num%1000;
		if(num1 > 0){
			txts += ""+num1+"."+txtn.Substring(txtn.Length-6,3)+"."+txtn.Substring(txtn.Length-3,3);
		}else if(num2 > 0){
			txts += ""+num2+"."+txtn.Substring(txtn.Length-3,3);
		}else{
			txts += ""+num3;
		}
		return txts;
	}
}
