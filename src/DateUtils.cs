using System;
using System.Globalization;
using UnityEngine;

/// <summary>
/// Reads the server's date text, works out ages and opens the device's date picker.
/// </summary>
public class DateUtils {

	/// <summary>
	/// The server's date format, digits only: "20150307" is 7 March 2015. The date picker's
	/// "2015/03/07" becomes this once the slashes are removed.
	/// </summary>
	private const string DATE_FORMAT = "yyyyMMdd";

	/// <summary>
	/// The date picker's first year; its last is this year.
	/// </summary>
	private const int MIN_YEAR = 1900;

	/// <summary>
	/// 日付文字列を変換する. Null, empty or anything that is not a real date in DATE_FORMAT gives
	/// null, which stands for "no birthday".
	/// </summary>
	public static DateTime? ExtractDate(string dateString) {
		if (string.IsNullOrEmpty(dateString)) {
			return null;
		}
		DateTime date;
		if (DateTime.TryParseExact(dateString, DATE_FORMAT, CultureInfo.InvariantCulture, DateTimeStyles.None, out date)) {
			return date;
		}
		return null;
	}

	/// <summary>
	/// 年齢を計算する: full years from the birthday to today. A birthday later this year does not
	/// count yet; someone born on 29 February turns a year older on 1 March in other years.
	/// </summary>
	public static int CalcAge(DateTime birthday) {
		DateTime today = DateTime.Today;
		int age = today.Year - birthday.Year;
		if (today.Month < birthday.Month || (today.Month == birthday.Month && today.Day < birthday.Day)) {
			age--;
		}
		return age;
	}

	/// <summary>
	/// デートピッカーを開く. A native picker opens with defaultDate ("yyyy/MM/dd") and answers by
	/// message to the object named callbackObjectName: onMMDatePicked("yyyy/MM/dd") or
	/// onMMDateCanceled.
	/// </summary>
	public static void CallDatePickerPlugin(string defaultDate, string callbackObjectName) {
		MMOKUIPlugin.showDatePicker("Done", "Cancel", MIN_YEAR, DateTime.Today.Year, defaultDate, callbackObjectName);
	}
}
