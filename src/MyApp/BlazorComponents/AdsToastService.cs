namespace MyApp.BlazorComponents
{
    public enum AdsToastLevel
    {
        Success,
        Error
    }

    public interface IAdsToastService
    {
        event Action<string, AdsToastLevel>? OnShow;
        void ShowToast(string text, AdsToastLevel level);
    }

    /// <summary>
    /// Hands each message on to the AdsToast components of the page.
    /// </summary>
    public class AdsToastService : IAdsToastService
    {
        public event Action<string, AdsToastLevel>? OnShow;

        public void ShowToast(string text, AdsToastLevel level) => OnShow?.Invoke(text, level);
    }
}
