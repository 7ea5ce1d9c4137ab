/// <summary>
/// Receives an ad's result for a placement position, with a text, as either failure or success.
/// </summary>
public interface IAdCallback
{
    void OnAdFailed(string position, string text);
    void OnAdSuccess(string position, string text);
}
