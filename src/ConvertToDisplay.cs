/*
 * Turns a double into a short display string: an integer part followed by a letter suffix for its
 * magnitude. ConvertDisplay walks thresholds from the largest down. Once the value reaches 100 of
 * a unit it divides by that unit and records its suffix; lowercase triple, double and single
 * letters cover successive ranges. ConvertDisplay1 is a private variant that applies only the
 * triple-letter tiers, with uppercase suffixes. Both floor the scaled value before appending the
 * suffix, so fractions are dropped, not rounded.
 */
using UnityEngine;

public class ConvertToDisplay : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{
	}

	/// <summary>
	/// Each check fires at 100 of its unit, and the check above it is a thousand times higher. So
	/// below the top tier, a value caught by one check ends between 100 and 1e5, and no later check
	/// fires. Example: 123456789 is at least 1e8 but under 1e11, so it becomes 123.456789, floors
	/// to 123 and returns "123M".
	/// </summary>
	public static string ConvertDisplay(double x) {
		string t = string.Empty;
		if (x >= 1e182) {
			x /= 1e180;
			t = "zzz";
		}
		if (x >= 1e179) {
			x /= 1e177;
			t = "yyy";
		}
		if (x >= 1e176) {
			x /= 1e174;
			t = "xxx";
		}
		if (x >= 1e173) {
			x /= 1e171;
			t = "www";
		}
		if (x >= 1e170) {
			x /= 1e168;
			t = "vvv";
		}
		if (x >= 1e167) {
			x /= 1e165;
			t = "uuu";
		}
		if (x >= 1e164) {
			x /= 1e162;
			t = "ttt";
		}
		if (x >= 1e161) {
			x /= 1e159;
			t = "sss";
		}
		if (x >= 1e158) {
			x /= 1e156;
			t = "rrr";
		}
		if (x >= 1e155) {
			x /= 1e153;
			t = "qqq";
		}
		if (x >= 1e152) {
			x /= 1e150;
			t = "ppp";
		}
		if (x >= 1e149) {
			x /= 1e147;
			t = "ooo";
		}
		if (x >= 1e146) {
			x /= 1e144;
			t = "nnn";
		}
		if (x >= 1e143) {
			x /= 1e141;
			t = "mmm";
		}
		if (x >= 1e140) {
			x /= 1e138;
			t = "lll";
		}
		if (x >= 1e137) {
			x /= 1e135;
			t = "kkk";
		}
		if (x >= 1e134) {
			x /= 1e132;
			t = "jjj";
		}
		if (x >= 1e131) {
			x /= 1e129;
			t = "iii";
		}
		if (x >= 1e128) {
			x /= 1e126;
			t = "hhh";
		}
		if (x >= 1e125) {
			x /= 1e123;
			t = "ggg";
		}
		if (x >= 1e122) {
			x /= 1e120;
			t = "fff";
		}
		if (x >= 1e119) {
			x /= 1e117;
			t = "eee";
		}
		if (x >= 1e116) {
			x /= 1e114;
			t = "ddd";
		}
		if (x >= 1e113) {
			x /= 1e111;
			t = "ccc";
		}
		if (x >= 1e110) {
			x /= 1e108;
			t = "bbb";
		}
		if (x >= 1e107) {
			x /= 1e105;
			t = "aaa";
		}
		// The double-letter tiers start here at 1e104 and step down by factors of 1e3 to aa at
		// 1e29.
		if (x >= 1e104) {
			x /= 1e102;
			t = "zz";
		}
		if (x >= 1e101) {
			x /= 1e99;
			t = "yy";
		}
		if (x >= 1e98) {
			x /= 1e96;
			t = "xx";
		}
		if (x >= 1e95) {
			x /= 1e93;
			t = "ww";
		}
		if (x >= 1e92) {
			x /= 1e90;
			t = "vv";
		}
		if (x >= 1e89) {
			x /= 1e87;
			t = "uu";
		}
		if (x >= 1e86) {
			x /= 1e84;
			t = "tt";
		}
		if (x >= 1e83) {
			x /= 1e81;
			t = "ss";
		}
		if (x >= 1e80) {
			x /= 1e78;
			t = "rr";
		}
		if (x >= 1e77) {
			x /= 1e75;
			t = "qq";
		}
		if (x >= 1e74) {
			x /= 1e72;
			t = "pp";
		}
		if (x >= 1e71) {
			x /= 1e69;
			t = "oo";
		}
		if (x >= 1e68) {
			x /= 1e66;
			t = "nn";
		}
		if (x >= 1e65) {
			x /= 1e63;
			t = "mm";
		}
		if (x >= 1e62) {
			x /= 1e60;
			t = "ll";
		}
		if (x >= 1e59) {
			x /= 1e57;
			t = "kk";
		}
		if (x >= 1e56) {
			x /= 1e54;
			t = "jj";
		}
		if (x >= 1e53) {
			x /= 1e51;
			t = "ii";
		}
		if (x >= 1e50) {
			x /= 1e48;
			t = "hh";
		}
		if (x >= 1e47) {
			x /= 1e45;
			t = "gg";
		}
		if (x >= 1e44) {
			x /= 1e42;
			t = "ff";
		}
		if (x >= 1e41) {
			x /= 1e39;
			t = "ee";
		}
		if (x >= 1e38) {
			x /= 1e36;
			t = "dd";
		}
		if (x >= 1e35) {
			x /= 1e33;
			t = "cc";
		}
		if (x >= 1e32) {
			x /= 1e30;
			t = "bb";
		}
		if (x >= 1e29) {
			x /= 1e27;
			t = "aa";
		}
		// Below aa come single uppercase letters, ending with K at 1e5 as the smallest tier.
		if (x >= 1e26) {
			x /= 1e24;
			t = "Y";
		}
		if (x >= 1e23) {
			x /= 1e21;
			t = "Z";
		}
		if (x >= 1e20) {
			x /= 1e18;
			t = "E";
		}
		if (x >= 1e17) {
			x /= 1e15;
			t = "P";
		}
		if (x >= 1e14) {
			x /= 1e12;
			t = "T";
		}
		if (x >= 1e11) {
			x /= 1e09;
			t = "G";
		}
		if (x >= 1e08) {
			x /= 1e06;
			t = "M";
		}
		// Values under 1e5 get no suffix: 99999 stays "99999", while 100000 becomes "100K".
		// Negative inputs pass every check untouched.
		if (x >= 1e5) {
			x /= 1e3;
			t = "K";
		}

		// Floor moves toward negative infinity: 1234567 scales to 1234.567 and gives "1234K", not
		// 1235K, and -1.5 gives "-2".
		x = System.Math.Floor(x);

		// With an empty suffix the result is just the floored number as text.
		return x + t;
	}
	/// <summary>
	/// Handles only values of at least 1e107, using the same 100-of-a-unit rule as ConvertDisplay.
	/// Example: 1.5e107 divides by 1e105 to 150 and returns "150AAA". Anything below 1e107 is only
	/// floored and returned without a suffix.
	/// </summary>
	static string ConvertDisplay1(double x) {
		string t = string.Empty;
		if (x >= 1e182) {
			x /= 1e180;
			t = "ZZZ";
		}
		if (x >= 1e179) {
			x /= 1e177;
			t = "YYY";
		}
		if (x >= 1e176) {
			x /= 1e174;
			t = "XXX";
		}
		if (x >= 1e173) {
			x /= 1e171;
			t = "WWW";
		}
		if (x >= 1e170) {
			x /= 1e168;
			t = "VVV";
		}
		if (x >= 1e167) {
			x /= 1e165;
			t = "UUU";
		}
		if (x >= 1e164) {
			x /= 1e162;
			t = "TTT";
		}
		if (x >= 1e161) {
			x /= 1e159;
			t = "SSS";
		}
		if (x >= 1e158) {
			x /= 1e156;
			t = "RRR";
		}
		if (x >= 1e155) {
			x /= 1e153;
			t = "QQQ";
		}
		if (x >= 1e152) {
			x /= 1e150;
			t = "PPP";
		}
		if (x >= 1e149) {
			x /= 1e147;
			t = "OOO";
		}
		if (x >= 1e146) {
			x /= 1e144;
			t = "NNN";
		}
		if (x >= 1e143) {
			x /= 1e141;
			t = "MMM";
		}
		if (x >= 1e140) {
			x /= 1e138;
			t = "LLL";
		}
		if (x >= 1e137) {
			x /= 1e135;
			t = "KKK";
		}
		if (x >= 1e134) {
			x /= 1e132;
			t = "JJJ";
		}
		if (x >= 1e131) {
			x /= 1e129;
			t = "III";
		}
		if (x >= 1e128) {
			x /= 1e126;
			t = "HHH";
		}
		if (x >= 1e125) {
			x /= 1e123;
			t = "GGG";
		}
		if (x >= 1e122) {
			x /= 1e120;
			t = "FFF";
		}
		if (x >= 1e119) {
			x /= 1e117;
			t = "EEE";
		}
		if (x >= 1e116) {
			x /= 1e114;
			t = "DDD";
		}
		if (x >= 1e113) {
			x /= 1e111;
			t = "CCC";
		}
		if (x >= 1e110) {
			x /= 1e108;
			t = "BBB";
		}
		if (x >= 1e107) {
			x /= 1e105;
			t = "AAA";
		}
		// Truncates the scaled value the same way as ConvertDisplay, so 150.9 would print as 150.
		x = System.Math.Floor(x);
		
		return x + t;
	}
}
