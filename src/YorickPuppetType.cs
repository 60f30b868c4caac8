/*
 * Accepts keys made of the prefix "YOR-", seven characters, a dash and a four-digit checksum,
 * overriding the base check. The checksum uses the same weighted sum as in CheckKey, with
 * multiplier 773. MakeKey builds keys that pass this check.
 */
using UnityEngine;

public class YorickPuppetType : PuppetType
{
    // Use this for initialization
    private void Start()
    {

    }

    public override bool CheckKey(string key)
    {
        // pad the key
        key = key + "                ";
        key = key.ToUpper();
        // check for YOR- prefix
        var sub = key.Substring(0, 4);

        // Uppercasing the key and then lowercasing the prefix makes the prefix match in any case.
        if (!sub.ToLower().Equals("yor-"))
            return false;

        // check for middle
        if (key[11] != "-"[0])
            return false;

        int sum = 0;

        for (int i = 4; i <= 10; i++)
        {
            string d = key.Substring(i, 1);
            int v = ASCII(d);
            // Positions 4 to 10 get weights 1 to 7, each multiplied by 773, and the total is taken
            // modulo 10000 below.
            sum += v * (i - 3) * 773;
        }
        sum = sum % 10000;

        var kod = key.Substring(12, 4);
        int sa = 0;
        if (!int.TryParse(kod, out sa))
            return false;
        if (sa != sum)
            return false;

        return true;
    }

    int ASCII(string s)
    {
        return System.Convert.ToInt32(s[0]);
    }

    string ASCII(int a)
    {
        return System.Convert.ToChar(a) + string.Empty;
    }

    /// <summary>
    /// This is here in case we need to generate keys
    /// </summary>
    string MakeKey()
    {
        string key = "YOR-";

        int sum = 0;
        // Characters for the random middle part are drawn from this string.
        string ab = "QWERTYUPASDFGHJKLZXCVBNM23456789";
        for (int p = 1; p <= 7; p++)
        {
            var r = Random.Range(0, ab.Length);
            string d = ab[r] + string.Empty;
            var v = ASCII(d + string.Empty);
            // p runs from 1 to 7, matching the weights CheckKey gives positions 4 to 10, so the
            // generated checksum agrees with the check.
            sum += v * (p) * 773;
            key += d;
        }

        sum = sum % 10000;

        var sa = sum;

        key += "-";
        // Zero-pads the checksum to four digits, so 42 becomes "0042", because CheckKey reads
        // exactly four characters.
        if (sa < 1000)
            key += "0";
        if (sa < 100)
            key += "0";
        if (sa < 10)
            key += "0";
        key += sa;

        return key;
    }

}
