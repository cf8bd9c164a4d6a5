using MyApp.BlazorComponents;
using MyApp.Common.Wrapper;

namespace MyApp.BlazorServer.Abstractions.Models
{
    /// <summary>
    /// The toast that tells a result: its first message, as a success or an error.
    /// </summary>
    public class ResultToastModel(Result<int> result)
    {
        public string ResultDescription { get; } = result.Messages.FirstOrDefault() ?? "";
        public AdsToastLevel AdsToastLevel { get; } = result.Succeeded ? AdsToastLevel.Success : AdsToastLevel.Error;
    }
}
