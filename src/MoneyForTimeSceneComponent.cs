/*
 * Grants the player money every ten seconds, up to a daily cap, and persists the day's total in
 * PlayerPrefs as "total:dayOfYear" under "AddMoney". OnStart finds the money component and then
 * restores the saved state; the saved total is reset when the saved day differs from today. In
 * every branch _AddToMoney then repeats from ten seconds on, and each grant saves progress before
 * adding the money.
 */
using System;
using Festi;
using Festi.Event;
using UnityEngine;

public class MoneyForTimeSceneComponent : SceneComponent 
{
	/// <summary>
	/// The cap is checked before adding, so the total can pass it: 60 grants reach 49.8, the 61st
	/// makes 50.63, and later calls stop.
	/// </summary>
	private const int 	   MAXIMUM_MONEY = 50;
	private const float    moneyInTenSeconds = 0.83f;

	[SerializeField]
	private UILabel 	   moneyLabel;

	private PlayerMoneyComponent _playerMoneyComponent;

	private float   _playerMoney;

	private float   _addedMoneToPlayerInCurrentDay;
	private int		_lastPlayedDay;

	public override void OnStart ()
	{
		_playerMoneyComponent = SceneController.GetInstance().GetComponentInChildren<PlayerMoneyComponent>();
		_playerMoney          = _playerMoneyComponent.GetPlayerMoney();

		_Initialize();
	}

	private void _Initialize()
	{
		// First run: stores a zero total for today before starting the timer.
		if(!PlayerPrefs.HasKey("AddMoney"))
		{
			_SaveProgress();
			Debug.Log("MoneyForTimeSceneComponent::_Initialize [Player dont have addMone key]");
			InvokeRepeating("_AddToMoney", 10, 10);
			return;
		}

		var info = PlayerPrefs.GetString("AddMoney");
		var data = info.Split(':');
		_addedMoneToPlayerInCurrentDay = (float)System.Convert.ToDouble(data[0]);
		_lastPlayedDay = System.Convert.ToInt32(data[1]);

		Debug.Log("_addedMoneToPlayerInCurrentDay " + _addedMoneToPlayerInCurrentDay);
		Debug.Log("_lastPlayedDay " + _lastPlayedDay);
		Debug.Log(_lastPlayedDay == DateTime.Now.DayOfYear);
		Debug.Log(DateTime.Now.DayOfYear > _lastPlayedDay);

		// A saved day later than today means the year rolled over (saved 365, today 3), so the
		// total restarts at zero.
		if(_IsNewYear())
		{
			_addedMoneToPlayerInCurrentDay = 0f;
			InvokeRepeating("_AddToMoney", 10, 10);
			return;
		}
		else if(_IsPlayerOnSameDay())
		{
			Debug.Log("_IsPlayerOnSameDay() " + _IsPlayerOnSameDay());
			Debug.Log("MoneyForTimeSceneComponent::_Initialize [Player on same day]");
			InvokeRepeating("_AddToMoney", 10, 10);
			return;
		}
		else if(_IsPlayerOnNextDay())
		{
			Debug.Log("_IsPlayerOnNextDay() " + _IsPlayerOnNextDay());
			Debug.Log("MoneyForTimeSceneComponent::_Initialize [Player on new day]");
			_addedMoneToPlayerInCurrentDay = 0f;
			InvokeRepeating("_AddToMoney", 10, 10);
		}
	}

	private bool _IsPlayerOnSameDay()
	{
		return _lastPlayedDay == DateTime.Now.DayOfYear;
	}

	private bool _IsPlayerOnNextDay()
	{
		return DateTime.Now.DayOfYear > _lastPlayedDay;
	}

	private bool _IsNewYear()
	{
		return _lastPlayedDay > DateTime.Now.DayOfYear;
	}

	/// <summary>
	/// Called by name through InvokeRepeating, so renaming it silently stops the grants.
	/// </summary>
	private void _AddToMoney()
	{
		if(_addedMoneToPlayerInCurrentDay >= MAXIMUM_MONEY)
		{
			Debug.Log("MoneyForTimeSceneComponent::_AddToMoney [Player riched daily maximum]");
			return;
		}

		_addedMoneToPlayerInCurrentDay += moneyInTenSeconds;
		Debug.Log("MoneyForTimeSceneComponent::_AddToMoney Player riched today " + _addedMoneToPlayerInCurrentDay);
		_SaveProgress();
		_playerMoneyComponent.AddMoney(moneyInTenSeconds);
	}

	private void _SaveProgress()
	{
		PlayerPrefs.SetString("AddMoney", _addedMoneToPlayerInCurrentDay + ":" + DateTime.Now.DayOfYear);
	}
}
