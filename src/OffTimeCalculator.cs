/*
 * Measures how long the app was closed. The quit time is saved as six preference fields, and the
 * next Awake of the first instance reads them back into offlineMinutes and a clock-direction flag.
 * Later duplicates destroy themselves before reading anything.
 */
using System;
using UnityEngine;

public class OffTimeCalculator : MonoBehaviour {

	public static OffTimeCalculator instance;


	[HideInInspector] public int isTimeCorrect;
	[HideInInspector] public int offlineMinutes;

	void Awake() {
		if (instance == null) {
			instance = this;
			DontDestroyOnLoad (gameObject);
		}
		else
		{
			Destroy (gameObject);
			return;
		}

		int savedYears = PlayerPrefs.GetInt ("offYear", -1);
		int savedMonths = PlayerPrefs.GetInt ("offMonth", -1);
		int savedDays = PlayerPrefs.GetInt ("offDay", -1);
		int savedHours = PlayerPrefs.GetInt ("offHour", -1);
		int savedMinutes = PlayerPrefs.GetInt ("offMinute", -1);
		int savedSeconds = PlayerPrefs.GetInt ("offSecond", -1);
		// A -1 minute means no quit time was ever saved, and isTimeCorrect then stays 0.
		if (savedMinutes != -1) {
			DateTime lastDateTime = new DateTime (savedYears, savedMonths, savedDays, savedHours, savedMinutes, savedSeconds);
			DateTime currentDateTime = new DateTime ();
			currentDateTime = DateTime.Now;
			// The cast truncates toward zero, so 90.8 elapsed minutes give 90, and a clock set
			// back gives a negative count.
			offlineMinutes = (int)(currentDateTime - lastDateTime).TotalMinutes;

			// The sign is positive when now is after the saved time and negative when the clock
			// reads earlier.
			isTimeCorrect = DateTime.Compare (currentDateTime, lastDateTime);
		} else {
			isTimeCorrect = 0;
		}
	}

	void OnApplicationQuit() {
		DateTime currentDateTime = new DateTime ();
		currentDateTime = DateTime.Now;
		PlayerPrefs.SetInt ("offYear", currentDateTime.Year);
		PlayerPrefs.SetInt ("offMonth", currentDateTime.Month);
		PlayerPrefs.SetInt ("offDay", currentDateTime.Day);
		PlayerPrefs.SetInt ("offHour", currentDateTime.Hour);
		PlayerPrefs.SetInt ("offMinute", currentDateTime.Minute);
		PlayerPrefs.SetInt ("offSecond", currentDateTime.Second);
	}

}
