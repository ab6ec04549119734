/// <summary>
/// Notified with a string when an alert's positive or negative button is pressed.
/// </summary>
public interface IAlertViewListener
{
    void onAlertButtonClicked(string s);
    void onAlertNegativeButtonClicked(string s);
}
