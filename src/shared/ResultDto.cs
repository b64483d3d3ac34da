/*
 * Result wrapper for service calls: Ok sets Success and the data; Fail leaves Success false and
 * Data at its default and carries the message.
 */
namespace gardenor.lims;

public class ResultDto
{
    public bool Success { get; set; }
    public string Message { get; set; }

    public static ResultDto Ok() => new ResultDto { Success = true };
    public static ResultDto Fail(string message) => new ResultDto { Message = message };
}

public class ResultDto<T> : ResultDto
{
    public T Data { get; set; }

    public static ResultDto<T> Ok(T data) => new ResultDto<T> { Success = true, Data = data };
    public static new ResultDto<T> Fail(string message) => new ResultDto<T> { Message = message };
}
