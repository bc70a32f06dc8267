using System.Text;
using UnityEngine;

/// <summary>
/// 共通処理
/// </summary>
public static class PublicMethod
{
	/// <summary>
	/// 単位（4桁ごと）
	/// </summary>
	private static readonly string[] units = { "", "万", "億", "兆", "京", "垓", "秭", "穣", "溝" };

	/// <summary>
	/// 文字列連結
	/// </summary>
	public static string StringBuild(params object[] texts)
	{
		StringBuilder strb = new StringBuilder();
		for(int i = 0; i < texts.Length; i++)
		{
			strb.Append(texts[i]);
		}
		return strb.ToString();
	}

	/// <summary>
	/// Whole part in units of 10,000, the two highest groups shown: 12345 gives "1万2345",
	/// 123456789 gives "1億2345万", 100000000 gives "1億".
	/// </summary>
	public static string UnitConvert(decimal value)
	{
		decimal _value = decimal.Floor(value);
		if(_value < 0)
		{
			return StringBuild("-", UnitConvert(-_value));
		}

		int unit = 0;
		decimal lower = 0;
		while(_value >= 10000 && unit < units.Length - 1)
		{
			lower = _value % 10000;
			_value = decimal.Floor(_value / 10000);
			unit++;
		}

		if(unit == 0)
		{
			return _value.ToString();
		}
		if(lower == 0)
		{
			return StringBuild(_value, units[unit]);
		}
		return StringBuild(_value, units[unit], lower, units[unit - 1]);
	}

	/// <summary>
	/// Picks an index with a chance in proportion to its weight: {1, 3} gives 1 three times as often
	/// as 0.
	/// </summary>
	public static int Choose(float[] probs)
	{
		float total = 0;
		foreach(float elem in probs)
		{
			total += elem;
		}

		float randomPoint = Random.value * total;
		for(int i = 0; i < probs.Length; i++)
		{
			if(randomPoint < probs[i])
			{
				return i;
			}
			randomPoint -= probs[i];
		}
		return probs.Length - 1;
	}
}
