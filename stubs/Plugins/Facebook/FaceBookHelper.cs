// Stand-in for the Facebook SDK's helper that builds a Graph API query for a user's picture.
public static class FaceBookHelper
{
    public static string GetPictureURL(string facebookID, int? width = null, int? height = null, string type = null)
    {
        string query = "/" + facebookID + "/picture?redirect=false";
        if (width != null) query += "&width=" + width;
        if (height != null) query += "&height=" + height;
        if (type != null) query += "&type=" + type;
        return query;
    }
}
