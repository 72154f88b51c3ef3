/*
 * In Start, reads the saved coin total from PlayerPrefs key "money", shows it as text, and slides
 * the coin image left by an amount that grows with the digit count, stopping at coinImgMaxXValue.
 */
using UnityEngine;
using UnityEngine.UI;

public class CoinMoneyAdjustor : MonoBehaviour {

	public Image coinImg;

	public Text totalMoneyText;
	public int totalMoney;
	public float coinImgMaxXValue;
	public int spacingValue = 12;
	public float spacingMultiplier = 1f;
	private int countDigits;
	private Vector2 coinImgBasicPos;
	// Use this for initialization
	void Start () {

		coinImgBasicPos = coinImg.GetComponent<RectTransform> ().anchoredPosition;

		totalMoney = PlayerPrefs.GetInt("money",0);

		countDigits = countDigit (totalMoney);

		totalMoneyText.text = totalMoney.ToString ();

		ChangeCoinPosition (countDigits);
	}

	// Update is called once per frame
	void Update () {
		
	}

	/// <summary>
	/// Counts digits by repeated division by 10. Zero gives 0 digits, so the coin does not move; a
	/// negative total also counts its digits, because int division truncates toward zero.
	/// </summary>
	int countDigit(int totalMoney){
		int digits = 0;
		while (totalMoney != 0)
		{
			totalMoney /= 10;
			digits++;
		}

		return digits;
	}

	void ChangeCoinPosition(int digits){
		// Shifts the coin left by digits * spacingValue * spacingMultiplier, clamped at
		// coinImgMaxXValue. For 250 coins with spacing 12: 3 * 12 * 1.7 = 61.2.
		if (digits <= 2) {
			// Totals of one or two digits use the smaller 1.1 multiplier.
			spacingMultiplier = 1.1f;
		}
		if(digits > 2){
			spacingMultiplier = 1.7f;
		}
		// coinImgMaxXValue works as a lower bound on x. Starting at 0 with a bound of -50, a shift
		// of 61.2 would reach -61.2, so x is set to -50 instead.
		if(((coinImg.GetComponent<RectTransform>().anchoredPosition.x) - (digits * spacingValue*spacingMultiplier)) < coinImgMaxXValue){
			coinImg.GetComponent<RectTransform>().anchoredPosition = new Vector2(coinImgMaxXValue, coinImg.GetComponent<RectTransform>().anchoredPosition.y);
		}else{
			coinImg.GetComponent<RectTransform> ().anchoredPosition = new Vector2((coinImg.GetComponent<RectTransform> ().anchoredPosition.x - (digits * spacingValue*spacingMultiplier)), coinImg.GetComponent<RectTransform> ().anchoredPosition.y);
		}
    }
}
