using System.Collections.Generic;

/// <summary>
/// A gift stored in the cloud under its code: the coins it gives, how many players may take it and
/// the emails of those who took it.
/// </summary>
[System.Serializable]
public class Gift
{
    public string code;
    public int coins;
    public int maxUsers;
    public List<string> users = new List<string>();

    /// <summary>
    /// The coins for this email, recorded as taken; -1 when the email already took it, -2 when as
    /// many players as allowed took it.
    /// </summary>
    public int getGift(string email)
    {
        if (users.Contains(email))
        {
            return -1;
        }
        if (users.Count >= maxUsers)
        {
            return -2;
        }
        users.Add(email);
        return coins;
    }
}
