using System.Text;
using UnityEngine;

/// <summary>
/// Posts requests to the ad server at serverUrl.
/// </summary>
public class NetworkLayer : MonoBehaviour
{
    public string serverUrl = string.Empty;

    /// <summary>
    /// The request number url is the last path segment; the body is strJson in UTF-8.
    /// </summary>
    public WWW syncWithServer(int url, string strJson)
    {
        return new WWW(serverUrl + "/" + url, Encoding.UTF8.GetBytes(strJson));
    }
}
