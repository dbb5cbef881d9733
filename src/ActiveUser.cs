using System.Collections.Generic;
// For returning the active count to your UI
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
