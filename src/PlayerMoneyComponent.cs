/*
 * Holds the player's balance in memory and in the PlayerPrefs "money" float, writing both the
 * stored value and the label on every change. A first run starts at 300. The label shows two
 * decimals: 12.3456 becomes 1234.56, rounds to 1235 and is shown as 12.35.
 */
using UnityEngine;
using Festi;

public class PlayerMoneyComponent : SceneComponent {
	private const int DEFAULT_MONEY_GIFT = 25;
	[SerializeField]
	private UILabel moneyLabel;
	private float _playerMoney;

	public override void OnInit()
	{
		if(!PlayerPrefs.HasKey("money"))
		{
			PlayerPrefs.SetFloat("money", 300);
		}

		_playerMoney = PlayerPrefs.GetFloat("money");
		float roundedMoney = Mathf.Round(_playerMoney * 100f) / 100f;
		moneyLabel.text = roundedMoney.ToString();
	}

	public void UseUpMoney(int cost){
		// No lower bound here; the controller compares the balance with the cost before charging.
		_playerMoney -= cost;
		PlayerPrefs.SetFloat("money", _playerMoney);
		float roundedMoney = Mathf.Round(_playerMoney * 100f) / 100f;
		moneyLabel.text = roundedMoney.ToString();
	}

	public void AddMoney(){
		_playerMoney += DEFAULT_MONEY_GIFT;
		PlayerPrefs.SetFloat("money", _playerMoney);
		float roundedMoney = Mathf.Round(_playerMoney * 100f) / 100f;
		moneyLabel.text = roundedMoney.ToString();		
	}

	public void AddMoney(float moneyCount){
		_playerMoney += moneyCount;
		PlayerPrefs.SetFloat("money", _playerMoney);
		float roundedMoney = Mathf.Round(_playerMoney * 100f) / 100f;
		moneyLabel.text = roundedMoney.ToString();		
	}

	public float GetPlayerMoney(){
		return _playerMoney;
	}

	public GameObject GetPlayerMoneyLabel(){
		return moneyLabel.gameObject;
	}
}
