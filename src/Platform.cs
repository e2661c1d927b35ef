/// <summary>
/// The store the app is published on, sent to the server as a number.
/// </summary>
public enum Platform
{
    Google,
    Apple,
    Amazon
}
