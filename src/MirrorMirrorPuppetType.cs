/*
 * Accepts keys made of the prefix "MR2-", seven characters, a dash and a four-digit checksum; this
 * replaces the base check, which rejects every key. The checksum is a weighted sum of the seven
 * character codes, modulo 10000.
 */
using UnityEngine;

public class MirrorMirrorPuppetType : PuppetType
{
    // Use this for initialization
    private void Start()
    {

    }

    public override bool CheckKey(string key)
    {
        // Sixteen spaces of padding keep the fixed-position reads below in range for short or
        // empty input. Characters after the sixteenth are never read.
        key = key + "                ";
        key = key.ToUpper();
        var sub = key.Substring(0, 4);

        // The key is uppercased and its first four characters are then lowercased, so the prefix
        // matches in any case. The checksum uses the uppercased characters.
        if (!sub.ToLower().Equals("mr2-"))
            return false;

        if (key[11] != "-"[0])
            return false;

        int sum = 0;

        for (int i = 4; i <= 10; i++)
        {
            string d = key.Substring(i, 1);
            int v = ASCII(d);
            // Positions 4 to 10 get weights 1 to 7, and each weight is multiplied by 1773.
            sum += v * (i - 3) * 1773;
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
}
