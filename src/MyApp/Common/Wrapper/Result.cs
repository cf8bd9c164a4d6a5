namespace MyApp.Common.Wrapper
{
    /// <summary>
    /// The outcome of an operation: whether it succeeded, its data and the messages for the user.
    /// </summary>
    public class Result<T>
    {
        public bool Succeeded { get; set; }
        public T? Data { get; set; }
        public List<string> Messages { get; set; } = [];

        public static Task<Result<T>> SuccessAsync(T data, string? message = null) => Task.FromResult(New(true, data, message));

        public static Task<Result<T>> FailAsync(T data, string? message) => Task.FromResult(New(false, data, message));

        private static Result<T> New(bool succeeded, T data, string? message) =>
            new() { Succeeded = succeeded, Data = data, Messages = message is null ? [] : [message] };
    }
}
