/*
 * Formats durations as clock strings, ranks as ordinal text for the client language, and long
 * strings as truncated text.
 */
using UnityEngine;

public static class StringUtil
{
	// 숫자로 들어오는 초를 시간표시(00:00:00) Format으로 변경한다.
	public static string MakeTimeString(int totalSec)
	{
		// Example: 3725 gives 01:02:05; hours do not wrap, so 90000 gives 25:00:00.
		return string.Format("{0:D2}:{1:D2}:{2:D2}", totalSec / 3600, (totalSec % 3600) / 60, totalSec % 60);
	}
	
	public static string MakeTimeString_Day(long totalSec)
	{
		// Example: 90061 gives 01D:01:00:01.
		return string.Format("{0:D2}D:{1:D2}:{2:D2}:{3:D2}", totalSec/ 86400,(totalSec  % 86400) / 3600, (totalSec % 3600) / 60,totalSec % 60);
	}

	// 숫자로 들어오는 순위를 표시(1st, 3rd)
	public static string MakeOrdinalNumber(int order)
	{
		// Languages other than Korean and English get the bare number.
		switch (GameManager.Instance.gameOption.clientLanguage)
		{
			case GameOption.CLIENT_LANGUAGE.KOREAN:
				return string.Format("{0}위", order);

			case GameOption.CLIENT_LANGUAGE.ENGLISH:
				{
					// Tens digit 1 covers 11 to 13 and 111: 112 gives 112th, while 22 gives 22nd.
					int tens = (order % 100) / 10;
					if (tens == 1)
						return string.Format("{0}th", order);
					
					switch (order % 10)
					{
					case 1:
						return string.Format("{0}st", order);
					case 2:
						return string.Format("{0}nd", order);
					case 3:
						return string.Format("{0}rd", order);
					default:
						return string.Format("{0}th", order);
					}
				}
		}

		return order.ToString();
	}

	// 문자열이 최대 길이를 넘으면 잘라서 postfix를 붙인다
	public static string MakeShortString(string original, int max_length = 8, string postfix = "...")
	{
		// Null and empty both give empty; for example "abcdefghij" with the defaults gives
		// "abcdefgh...".
		if (string.IsNullOrEmpty(original)) return string.Empty;
		if (original.Length > max_length)
			return string.Format("{0}{1}", original.Substring(0,max_length), postfix);

		return original;
	}	
}
