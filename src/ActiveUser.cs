using System.Collections.Generic;
// One user of the active list that UserCountManager.GetActiveUsersAsync returns with its count
public class ActiveUser
{
    public string product_id { get; set; }
    public string full_name { get; set; }
}

/// <summary>
/// Property names mirror the server's JSON keys; renaming one leaves it unfilled.
/// </summary>
public class ActiveUsersInfo
{
    public int user_count { get; set; }
    public List<ActiveUser> users { get; set; }
}
