namespace Engine.ExternalDevice
{
  /// <summary>
  /// Outcome of a device or batch operation: Code 0 or above succeeded (an HRESULT-like code),
  /// below 0 failed; Message says why.
  /// </summary>
  public class Result
  {
    public int Code;

    public string Message;

    public bool Succeeded
    {
      get { return Code >= 0; }
    }

    /// <summary>
    /// Success.
    /// </summary>
    public Result()
    {
    }

    /// <summary>
    /// Failure with a message.
    /// </summary>
    public Result(string message)
      : this(-1, message)
    {
    }

    public Result(int code, string message)
    {
      Code = code;
      Message = message;
    }
  }
}
