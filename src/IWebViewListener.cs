/// <summary>
/// Notified with a string when a web page starts and finishes loading.
/// </summary>
public interface IWebViewListener
{
    void onPageStarted(string s);
    void onPageFinished(string s);
}
