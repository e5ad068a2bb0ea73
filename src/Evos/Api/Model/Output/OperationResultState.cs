namespace Evos.Api.Model.Output;

/// <summary>
/// How an exchange operation ended. <see cref="Success"/> is another name of <see cref="Ok"/>.
/// </summary>
public enum OperationResultState
{
    Ok,
    Success = Ok,
    Error,
}
